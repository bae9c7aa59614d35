using System;
using UnityEngine;

using Camelot.Actions;
using Camelot.Entities;
using Camelot.Extensions;

namespace Camelot.Actions
{
    /// <summary>
    /// Enables the nav mesh obstacle of the specified character.
    /// </summary>
    [Serializable]
    public class EnableObstacle : Action
    {
        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name { get { return "EnableObstacle"; } }

        /// <summary>
        /// The number of arguments the action receives.
        /// </summary>
        public override int ArgumentCount { get { return 1; } }

        /// <summary>
        /// The character the action targets.
        /// </summary>
        Character character;

        /// <summary>
        /// Constructs an object of this action using the specified arguments.
        /// </summary>
        /// <param name="arguments">The list of string arguments to use.</param>
        [Arguments(typeof(Entity))]
        public EnableObstacle(params string[] arguments) : base(arguments)
        {

        }

        /// <summary>
        /// Performs the action.
        /// </summary>
        protected override void OnStart()
        {
            character = Place.Find(Arguments[0])?.Character();
            if (character) { character.controls.EnableNavMeshObstacle(); }
            Succeed();
        }

        protected override void OnStop()
        {
            if (character) { character.controls.DisableNavMeshObstacle(); }
        }
    }
}
