/*
 * Plays a named animation on a character and, unless the requested exit event is None, waits until
 * the animation system reports that exit event. It fails after a 30-second timeout. The character
 * is looked up by name in OnStart, and stopping the action halts whatever animation is playing.
 */
using Camelot.Controls;
using Camelot.Entities;
using UnityEngine;

namespace Camelot.Actions
{
    public class Animate : Subaction
    {
        public override string Name => "Animate";
        public override int ArgumentCount => 2;
        private Character character;
        private string characterName;
        private Character.Animations animation;
        private CharacterAnimation.AnimationExitEvent exitEvent;
        private float timeout = 30f;
        private float timedOut;

        [Arguments(typeof(Character))]
        public Animate(string character, Character.Animations animation = Character.Animations.Idle, CharacterAnimation.AnimationExitEvent exitEvent = CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished) : base(new [] { character, animation.ToString() })
        {
            characterName = character;
            this.animation = animation;
            this.exitEvent = exitEvent;
            timedOut = 0f;
        }

        protected override void OnStart()
        {
            character = Place.Find(characterName).Character();

            // With exitEvent None the animation is fired and the action succeeds immediately,
            // without waiting.
            if (exitEvent == CharacterAnimation.AnimationExitEvent.None)
            {
                character.Animate(animation);
                Succeed();
                return;
            }

            character.Animate(animation, (e) =>  Event(e));
            // Absolute Time.time deadline, checked by OnUpdate.
            timedOut = Time.time + timeout;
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
            }
        }

        /// <summary>
        /// Callback from the animation system; exit events other than the requested one are
        /// ignored, as are any that arrive after the action stopped running.
        /// </summary>
        void Event (CharacterAnimation.AnimationExitEvent exit)
        {
            if(exit == exitEvent && Status == Status.Running)
            {
                Succeed();
            }
        }

        protected override void OnStop()
        {
            character.animation.StopPlayingAnimation();
        }
    }
}
