using System;
using System.Collections.Generic;

using Camelot.Actions.Basic;
using Camelot.Extensions;
using Camelot.Entities;
using Camelot.Subactions;
using Camelot.Controls;

namespace Camelot.Actions
{
    /// <summary>
    /// Walks the specified character towards a furniture and closes it.
    /// </summary>
    [Serializable]
    public class CloseFurniture : MultiAction
    {
        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name { get { return "CloseFurniture"; } }

        /// <summary>
        /// The number of arguments the action receives.
        /// </summary>
        public override int ArgumentCount { get { return 2; } }

        /// <summary>
        /// Walks the character to the furniture and closes it.
        /// </summary>
        /// <param name="args">The character and the furniture name.</param>
        [Arguments(typeof(Character), typeof(Furniture))]
        public CloseFurniture(params string[] args) : base(args)
        {

        }

        /// <summary>
        /// Gets all the actions for closing the furniture.
        /// </summary>
        protected override List<Action> GetActions()
        {
            string character = Arguments[0];
            string furnitureName = Arguments[1];
            Furniture furniture = Place.Find(Arguments[1]).Furniture();
            List<Action> actions = new List<Action>();
            actions.Add(new DisableTargetInput(character));
            actions.Add(new WalkTo(character, furnitureName));
            actions.Add(new Using(
                new Sequence(
                    // For some reason, when the walking person reaches their destination,
                    // they are considered still colliding with their nav mesh obstacle.
                    // This causes issues with aligning and making them jump around.
                    new EnableObstacle(character),

                    // Only furnitures with defined animations can be aligned
                    new Conditional(furniture.HasAnimation,()=>
                        new Align(character, furnitureName)
                    ),
                    // If the furniture requires the agent to close, we perform the animation
                    new Conditional(furniture.RequiresAgentToClose, ()=>
                        new Parallel(
                            new Animate(character, furniture.agentCloseAnimation, CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished),
                            new Close(furnitureName)
                        ),
                        () => new Close(furnitureName)
                    )
                ), character, furnitureName));

            actions.Add(new EnableTargetInput(character));

            return actions;
        }
    }
}
