/*
 * Drives the animator's IK pass: it pins the left hand to a stored position and fades head and eye
 * look-at toward a target. Update moves lookWeight along timer t, which LookAt resets, and
 * OnAnimatorIK applies the weights on each IK pass.
 */
using System.Linq;
using UnityEngine;

public class CharacterIK : MonoBehaviour
{
    private const string LEFTHANDPARAMETER = "Extend";
    [SerializeField] private Animator animator;
    private Vector3? lhPos;
    [SerializeField] private bool looking;
    [SerializeField] private Transform lookPosition;
    [SerializeField] private float lookWeight = 0;
    private const float maxLookWeight = 0.7f;
    private bool reset;
    private float t;
    void OnValidate()
    {
        animator = GetComponent<Animator>();
    }
    public void SetLeftHand (Transform transform)
    {
        animator.SetFloat(LEFTHANDPARAMETER, 0f);
        // The position is copied, so later movement of the transform is not followed; the IK
        // weight comes from the Extend parameter, which starts at 0 here.
        lhPos = transform.position;
    }
    void OnAnimatorIK(int layer)
    {
        if (lhPos != null && animator)
        {
            Debug.LogWarning(animator.GetFloat(LEFTHANDPARAMETER));
            animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, animator.GetFloat(LEFTHANDPARAMETER));
            animator.SetIKPosition(AvatarIKGoal.LeftHand, lhPos.Value);
        }
        
        // Body weight is 0, head gets lookWeight, and eyes get twice that capped at 1, so at the
        // 0.7 maximum the eyes get 1.
        animator.SetLookAtWeight(lookWeight, 0f, lookWeight, Mathf.Min(1f, lookWeight * 2f), 1f);
        if (lookPosition)
        {
            animator.SetLookAtPosition(lookPosition.position);
        }
    }

    internal void LookAt(Transform transform)
    {
        t = 0;
        looking = transform != null;
        if (looking)
        {
            lookPosition = transform;
        }
    }
    void Update()
    {
        if (looking)
        {
            // Mathf.Lerp clamps t, so after about one second the weight holds at 0.7; at t 0.5 it
            // is 0.35.
            lookWeight = Mathf.Lerp(0, maxLookWeight, t);
            if (t <= 1)
            {
                t += (1f * Time.deltaTime);
            }
        }
        else if (lookWeight > 0)
        {
            lookWeight = Mathf.Lerp(maxLookWeight, 0, t);
            if (t <= 1)
            {
                t += (1 * Time.deltaTime);
            }
        }
    }
}
