/// <summary>
/// Lets an Arrow be passed wherever a Transform is expected; null stays null.
/// </summary>
public class Arrow : UnityEngine.MonoBehaviour {
    public static implicit operator UnityEngine.Transform (Arrow arrow) {
        return arrow?.transform;
    }
}
