/*
 * Sends the character along the nav mesh to the target's position and starts the run animation.
 * Each update checks whether the walk has ended; once it has, the run animation is set back to
 * zero and the action succeeds. Stopping early clears both the path and the run animation.
 */
using Camelot.Entities;

namespace Camelot.Actions.Basic
{
    /// <summary>
    /// Walks the character to the target; succeeds on arrival.
    /// </summary>
    public class WalkTo : Subaction
    {
        public override string Name => "WalkTo";

        public override int ArgumentCount => 2;

        Character character;

        [Arguments(typeof(Character), typeof(IPosition))]
        public WalkTo(params string[] arguments) : base(arguments)
        {
        }

        protected override void OnStart()
        {
            character = Place.Find(Arguments[0]).Character();
            character.controls.Walk(Place.Find(Arguments[1]).transform.position);
            character.animation.Run(1f);
        }

        protected override void OnUpdate()
        {
            if (Status == Status.Running && !character.controls.IsWalking)
            {
                character.animation.Run(0f);
                Succeed();
            }
        }

        protected override void OnStop()
        {
            character.controls.StopWalking();
            character.animation.Run(0f);
        }
    }
}
