using Camelot.Controls;
using System;

namespace Camelot.Actions
{
    /// <summary>
    /// Enables the input of the game
    /// </summary>
    public class EnableInput : Action
    {
        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name { get { return "EnableInput"; } }

        /// <summary>
        /// The number of arguments the action receives.
        /// </summary>
        public override int ArgumentCount { get { return 0; } }

        /// <summary>
        /// Constructs an object of this action.
        /// </summary>
        public EnableInput() : base(new string[0])
        {

        }
        protected override void OnStart()
        {
            Input.isVisible = true;
            Input.isEnabled = true;
            Succeed();
        }
    }
}
