using System;
using System.Collections.Generic;
using UnityEngine;

using Camelot.Actions.Basic;
using Camelot.Entities;
using Camelot.Extensions;
using Camelot.Subactions;

namespace Camelot.Actions
{
    [Serializable]
    public class Dance : MultiAction
    {
        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name { get { return "Dance"; } }

        /// <summary>
        /// The number of arguments the action receives.
        /// </summary>
        public override int ArgumentCount { get { return 1; } }

        /// <summary>
        /// Performs a dance action.
        /// </summary>
        /// <param name="arguments">The player name.</param>
        [Arguments(typeof(Character))]
        public Dance(params string[] arguments) : base(arguments)
        {

        }

        /// <summary>
        /// Gets all the actions for the dance.
        /// </summary>
        protected override List<Action> GetActions()
        {
            Transform female = Place.Find(Arguments[0]).transform.Find("Female", true);

            List<Action> actions = new List<Action>();

            actions.Add(new Using(new Sequence(
                new DisableTargetInput(Arguments[0]),
                new StandUp(Arguments[0]),
                new DisableObstacle(Arguments[0]),
                new Conditional(female, () => new Animate(Arguments[0], Character.Animations.FDance, CharacterAnimation.AnimationExitEvent.OnFinished),
                    () => new Animate(Arguments[0], Character.Animations.MDance, CharacterAnimation.AnimationExitEvent.OnFinished)),
                new EnableTargetInput(Arguments[0])
            ), Arguments[0]));
            
            actions.Add(new EnableObstacle(Arguments[0]));

            return actions;
        }
    }
}
