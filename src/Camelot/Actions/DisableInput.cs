using System;

using Camelot.Controls;

namespace Camelot.Actions
{
    /// <summary>
    /// Disables the input of the game.
    /// </summary>
    [Serializable]
    public class DisableInput : Action
    {
        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name { get { return "DisableInput"; } }

        /// <summary>
        /// The number of arguments the action receives.
        /// </summary>
        public override int ArgumentCount { get { return 0; } }

        /// <summary>
        /// Constructs an object of this action.
        /// </summary>
        public DisableInput() : base(new string[0])
        {

        }
        protected override void OnStart()
        {
            Input.isEnabled = false;
            Succeed();
        }
    }
}
