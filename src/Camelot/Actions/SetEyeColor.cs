/*
 * Parses the colour name without regard to case, so "blue" gives Blue. It hands the result to the
 * character's EyeColor component and succeeds at once. A name that does not parse fails the action
 * with colorNotExisting.
 */
using System;
using Camelot.Entities;

namespace Camelot.Actions
{
    /// <summary>
    /// Sets the colour of a character's eyes.
    /// </summary>
    public class SetEyeColor : Action
    {
        public enum EyeColors { Black, Blue, Brown, Green, Red }

        public override string Name => "SetEyeColor";

        public override int ArgumentCount => 2;

        [Arguments(typeof(Character), typeof(string))]
        public SetEyeColor(params string[] arguments) : base(arguments)
        {
        }

        protected override void OnStart()
        {
            if (!Enum.TryParse(Arguments[1], true, out EyeColors color))
            {
                Fail(ErrorMessages.colorNotExisting);
                return;
            }
            Place.Find(Arguments[0]).GetComponent<EyeColor>().Set(color);
            Succeed();
        }
    }
}
