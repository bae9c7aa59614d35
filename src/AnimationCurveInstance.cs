/*
 * Exposes an inspector-set AnimationCurve so other code can sample it.
 */
using UnityEngine;

public class AnimationCurveInstance : MonoBehaviour {
    [SerializeField] private AnimationCurve curve;
    public float Evaluate (float value) {
        return curve.Evaluate (value);
    }
}
