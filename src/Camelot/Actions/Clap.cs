using System;
using System.Collections.Generic;
using UnityEngine;

using Camelot.Entities;
using Camelot.Extensions;
using Camelot.Subactions;
using Camelot.Controls;

namespace Camelot.Actions
{
    /// <summary>
    /// Clap.
    /// </summary>
    [Serializable]
    public class Clap : MultiAction
    {
        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name { get { return "Clap"; } }

        /// <summary>
        /// The number of arguments the action receives.
        /// </summary>
        public override int ArgumentCount { get { return 0; } }

        /// <summary>
        /// Makes the character clap.
        /// </summary>
        /// <param name="arguments">The character name.</param>
        [Arguments(typeof(Character))]
        public Clap(params string[] arguments) : base(arguments)
        {

        }

        /// <summary>
        /// Gets all the actions for the clap.
        /// </summary>
        protected override List<Action> GetActions()
        {
            List<Action> actions = new List<Action>();

            actions.Add(new Using(
                new Sequence(
                    new DisableTargetInput(Arguments[0]),
                    new Animate(Arguments[0], Character.Animations.Clap, CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished),
                    new EnableTargetInput(Arguments[0])
                ),
                Arguments[0])
            );

            return actions;
        }
    }
}
