using System;
using System.Collections.Generic;
using UnityEngine;

using Camelot.Actions.Basic;
using Camelot.Entities;
using Camelot.Extensions;
using Camelot.Subactions;
using Camelot.Controls;

namespace Camelot.Actions
{
    /// <summary>
    /// Performs a bash attack on an object.
    /// </summary>
    public class Bash : MultiAction
    {
        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name { get { return "Bash"; } }

        /// <summary>
        /// The number of arguments the action receives.
        /// </summary>
        public override int ArgumentCount { get { return 2; } }

        /// <summary>
        /// Performs a bash action.
        /// </summary>
        /// <param name="arguments">The attacker and the furniture name.</param>
        [Arguments(typeof(Character), typeof(Furniture))]
        public Bash(params string[] arguments) : base(arguments)
        {

        }

        /// <summary>
        /// Gets all the actions for the bash.
        /// </summary>
        protected override List<Action> GetActions()
        {
            string character = Arguments[0];
            string victim = Arguments[1];
            Transform female = Place.Find(Arguments[0]).transform.Find("Female", true);
            List<Action> actions = new List<Action>();
            actions.Add(new DisableTargetInput(character));
            actions.Add(new WalkTo(character, victim));
            actions.Add(new UsingLocal(new Sequence(
                new Align(character, victim),
                new FacePosition(character, victim),
                new Parallel(
                     new PlaySound(female ? "ATTACK1" : "ATTACK2", character),
                     new Animate(character, Character.Animations.Attack, CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished)
                )
            ), character, victim));

            actions.Add(new EnableTargetInput(character));

            return actions;
        }
    }
}
