using System;
using System.Collections.Generic;
using UnityEngine;

using Camelot.Entities;
using Camelot.Extensions;
using Camelot.Subactions;
using Camelot.Actions.Basic;

namespace Camelot.Actions
{
    /// <summary>
    /// Casts a spell either to itself or another character.
    /// </summary>
    public class Cast : MultiAction
    {
        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name { get { return "Cast"; } }

        /// <summary>
        /// The number of arguments the action receives.
        /// </summary>
        public override int ArgumentCount { get { return 1; } }

        /// <summary>
        /// Casts a spell.
        /// </summary>
        /// <param name="arguments">The caster. Can optionally have a target and a color.</param>
        public Cast(params string[] arguments) : base(arguments)
        {
            if(arguments.Length > 1 && arguments[0].Equals(arguments[1]))
            {
                throw new ActionArgumentException(this, ErrorMessages.argumentIsSelf);
            }
        }

        /// <summary>
        /// Gets all the actions for the cast.
        /// </summary>
        protected override List<Action> GetActions()
        {
            bool other = Arguments.Length > 1;
            string target = other ? Arguments[1] : null;
            string color = Arguments.Length > 2 ? Arguments[2] : null;
            List<Action> actions = new List<Action>();
            
            actions.Add(new Using(
                new Sequence(
                    new DisableTargetInput(Arguments[0]),
                
                    new Conditional(other,()=>

                        new Sequence(
                            new DisableTargetInput(target),
                            new StopMovement(target),
                            new FacePosition(Arguments[0], target),
                            new AnimateWithEvent(Arguments[0], Character.Animations.Cast,
                                new Sequence(
                                    new Projectile(Arguments[0], target, color),
                                    new EnableTargetInput(target)
                                )
                            )
                        ),
                        () => new Animate(Arguments[0], Character.Animations.CastSelf, CharacterAnimation.AnimationExitEvent.OnFinished)        // if there is no other argument, we cast on self
                    ),

                    new EnableTargetInput(Arguments[0])
                ),
                Arguments[0],
                target)
            );

            return actions;
        }
    }
}
