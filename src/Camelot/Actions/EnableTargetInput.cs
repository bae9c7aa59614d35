/*
 * Switches player input on when the given character is the camera's target and succeeds at once;
 * stopping the action switches input off again. Any other character leaves input untouched.
 */
using Camelot.Controls;
using Camelot.Entities;

namespace Camelot.Actions
{
    public class EnableTargetInput : Subaction
    {
        public override string Name => "EnableTargetInput";

        public override int ArgumentCount => 0;

        Character character;

        [Arguments(typeof(Entity))]
        public EnableTargetInput(params string[] arguments) : base(arguments)
        {
        }

        protected override void OnStart()
        {
            character = Place.Find(Arguments[0])?.Character();

            if (character && CameraControl.Target != null && CameraControl.Target.Equals(character))
            {
                Input.isEnabled = true;
            }

            Succeed();
        }

        /// <summary>
        /// Reverses the OnStart change, under the same camera-target check.
        /// </summary>
        protected override void OnStop()
        {
            if (character && CameraControl.Target != null && CameraControl.Target.Equals(character))
            {
                Input.isEnabled = false;
            }
        }
    }
}
