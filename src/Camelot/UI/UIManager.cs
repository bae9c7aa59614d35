using UnityEngine;

namespace Camelot.UI
{
    /// <summary>
    /// The game's UI; its object holds the UI copies of the entities.
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        public static Transform list => FindObjectOfType<UIManager>().transform;
    }
}
