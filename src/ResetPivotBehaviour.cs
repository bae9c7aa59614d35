/*
 * Animator state hook that turns root motion on when the state is entered and off when it exits,
 * each only if its inspector flag is set.
 */
using UnityEngine;

public class ResetPivotBehaviour : StateMachineBehaviour
{
    [SerializeField] private bool disableOnExit;
    [SerializeField] private bool enableOnEnter;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Neither flag undoes the other, so with a flag off root motion stays as it was left.
        if (enableOnEnter)
        {
            animator.applyRootMotion = true;
        }
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (disableOnExit)
        {
            animator.applyRootMotion = false;
        }
    }
    
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
