/*
 * Clears the character's nav mesh path, sets its run animation to zero and succeeds at once. It
 * acts on the character whatever started the walk.
 */
using Camelot.Entities;

namespace Camelot.Actions.Basic
{
    /// <summary>
    /// Stops the character's walk.
    /// </summary>
    public class StopMovement : Subaction
    {
        public override string Name => "StopMovement";

        public override int ArgumentCount => 1;

        [Arguments(typeof(Character))]
        public StopMovement(params string[] arguments) : base(arguments)
        {
        }

        protected override void OnStart()
        {
            var character = Place.Find(Arguments[0]).Character();
            character.controls.StopWalking();
            character.animation.Run(0f);
            Succeed();
        }
    }
}
