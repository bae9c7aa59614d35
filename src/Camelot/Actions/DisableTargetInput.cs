/*
 * Turns player input off when the given character is the camera's current target, then succeeds
 * immediately; stopping the action turns input back on in that same case. Any other character
 * leaves input untouched.
 */
using Camelot.Controls;
using Camelot.Entities;
using UnityEngine;
using Input = Camelot.Controls.Input;

namespace Camelot.Actions
{
    public class DisableTargetInput : Subaction
    {
        public override string Name => "DisableTargetInput";

        public override int ArgumentCount => 0;

        Character character;
        GameObject characterObj;

        [Arguments(typeof(Entity))]
        public DisableTargetInput(params string[] arguments) : base(arguments)
        {
        }

        protected override void OnStart()
        {
            // A name that resolves to nothing yields a null character, which skips the input
            // change.
            character = Place.Find(Arguments[0])?.Character();

            if(character && CameraControl.Target != null && CameraControl.Target.Equals(character))
            {
                Input.isEnabled = false;
            }

            Succeed();
        }

        protected override void OnStop()
        {
            if (character && CameraControl.Target != null && CameraControl.Target.Equals(character))
            {
                Input.isEnabled = true;
            }
        }
    }
}
