/*
 * Plays a character animation and runs a nested action in step with it. The nested action starts
 * when the animation reports OnNoTransitionOrFullyFinished. This action succeeds only after that
 * nested action has succeeded and the animation has also reported OnTwoPartAnimationFinished. A
 * nested failure, or 30 seconds passing, fails the whole action, and OnUpdate drives the nested
 * action each frame while it runs.
 */
using Camelot.Controls;
using Camelot.Entities;
using UnityEngine;

namespace Camelot.Actions
{
    public class AnimateWithEvent : Subaction
    {
        public override string Name => "AnimateWithEvent";
        public override int ArgumentCount => 3;
        private Action action;
        private Character.Animations animation;
        private string characterName;
        private Character character;
        private float timeout = 30f;
        private float timedOut;
        /// <summary>
        /// Set by the OnTwoPartAnimationFinished event; success waits for this flag as well as for
        /// the nested action.
        /// </summary>
        private bool animationCompleted = false;

        [Arguments(typeof(Character))]
        public AnimateWithEvent(string characterName, Character.Animations animation, Action action) : base(new [] { characterName, animation.ToString(), action.ToString() })
        {
            this.characterName = characterName;
            this.action = action;
            this.animation = animation;
            timedOut = 0f;
        }

        protected override void OnStart()
        {
            character = Place.Find(characterName).Character();
            character.Animate(animation, HandleEvents);
            timedOut = Time.time + timeout;
        }

        void HandleEvents(CharacterAnimation.AnimationExitEvent animationEvent)
        {
            if (animationEvent == CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished)
            {
                action.Start();
            }
            else if (animationEvent == CharacterAnimation.AnimationExitEvent.OnTwoPartAnimationFinished)
            {
                animationCompleted = true;
            }
        }

        protected override void OnUpdate()
        {
            if(Status == Status.Running)
            {
                if (timeout > 0f && timedOut < Time.time)
                {
                    Fail(ErrorMessages.animationTimeOut);
                    return;
                }

                // While the nested action is still Ready, because the animation event has not
                // started it, only the timeout check applies.
                switch (this.action.Status)
                {
                    case Status.Running:
                        action.Update();
                        break;
                    case Status.Succeeded:
                        if (animationCompleted)
                        {   
                            Succeed();
                        }
                        break;
                    case Status.Failed:
                        Fail(action.StatusMessage);
                        break;
                }
            }
        }

        /// <summary>
        /// Only a running nested action is stopped; the animation itself is left as it is.
        /// </summary>
        protected override void OnStop()
        {
            if (action != null && action.Status == Status.Running)
            {
                action.Stop();
            }
        }
    }
}
