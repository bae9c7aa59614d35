/*
 * Makes the named character stand up and succeeds in the same call, so this action never stays
 * running.
 */
using Camelot.Entities;

namespace Camelot.Actions.Basic
{
    /// <summary>
    /// Makes the character leave its seat.
    /// </summary>
    public class StandUp : Subaction
    {
        public override string Name => "StandUp";

        public override int ArgumentCount => 1;

        [Arguments(typeof(Character))]
        public StandUp(params string[] arguments) : base(arguments)
        {
        }

        protected override void OnStart()
        {
            Place.Find(Arguments[0]).Character().StandUp();
            Succeed();
        }
    }
}
