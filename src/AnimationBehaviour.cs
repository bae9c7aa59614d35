/*
 * Reports animation completion to the CharacterAnimation found in the animator's parents, looking
 * up a callback by the state's tag hash. While this state is still current and a transition out of
 * it has begun, OnFinished is sent once; when the state exits, OnNoTransitionOrFullyFinished is
 * sent and the one-shot flag is cleared.
 */
using UnityEngine;
using Camelot.Controls;

    public class AnimationBehaviour : StateMachineBehaviour
    {
        /// <summary>
        /// Makes OnFinished fire once per pass through the state; only OnStateExit clears it.
        /// </summary>
        private bool onEvent;

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            CharacterAnimation characterAnimation = animator.GetComponentInParent<CharacterAnimation>();

            if (characterAnimation.OnAnimationFinished.ContainsKey(stateInfo.tagHash))
            {
                var action = characterAnimation.OnAnimationFinished[stateInfo.tagHash];
                if (action != null)
                {
                    action.Invoke(CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished);
                    onEvent = false;
                }
            }
        }
        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (animator.IsInTransition(layerIndex))
            {
                // During a transition the current state info still describes the source state, so
                // a match means this is the state being left.
                if (stateInfo.fullPathHash == animator.GetCurrentAnimatorStateInfo(layerIndex).fullPathHash)
                {
                    CharacterAnimation characterAnimation = animator.GetComponentInParent<CharacterAnimation>();

                    if (characterAnimation.OnAnimationFinished.ContainsKey(stateInfo.tagHash))
                    {
                        var action = characterAnimation.OnAnimationFinished[stateInfo.tagHash];
                        if (action != null)
                        {
                            if (!onEvent)
                            {
                                onEvent = true;
                                action.Invoke(CharacterAnimation.AnimationExitEvent.OnFinished);
                            }
                        }
                    }
                }
            }
        }
    }
