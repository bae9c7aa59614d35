using System;
using System.Collections.Generic;
using UnityEngine;

using Camelot.Entities;
using Camelot.Extensions;
using Camelot.Subactions;
using Camelot.Actions.Basic;
using Camelot.Controls;

namespace Camelot.Actions
{
    /// <summary>
    /// Performs an attack action.
    /// </summary>
    public class Attack : MultiAction
    {
        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name { get { return "Attack"; } }

        /// <summary>
        /// The number of arguments the action receives.
        /// </summary>
        public override int ArgumentCount { get { return 2; } }

        /// <summary>
        /// Performs an attack action.
        /// </summary>
        /// <param name="arguments">The player(attacker and the victim name.</param>
        [Arguments(typeof(Character), typeof(Character))]
        public Attack(params string[] arguments) : base(arguments)
        {
            if(arguments[0].Equals(arguments[1]))
            {
                throw new ActionArgumentException(this, ErrorMessages.argumentIsSelf);
            }
        }

        /// <summary>
        /// Gets all the actions for the attack.
        /// </summary>
        protected override List<Action> GetActions()
        {
            string character = Arguments[0];
            string victim = Arguments[1];
            bool dodge = true;
            if(Arguments.Length > 2) // If there's only 2 arguments, there can't be a dodge argument
            {
                if (Arguments[2].Equals("false"))
                {
                    dodge = false; // No dodge animation is set to play during the attack
                }
            }
            Transform characterFemale = Place.Find(character).transform.Find("Female", true);
            Transform victimFemale = Place.Find(victim).transform.Find("Female", true);
            List<Action> actions = new List<Action>();
            actions.Add(new DisableTargetInput(character));
            actions.Add(new DisableTargetInput(victim));
            actions.Add(new WalkTo(character, victim));
            actions.Add(new UsingLocal(new Sequence(
                // Dodge normally aligns so that the victim faops the character, but if no dodge, the character aligns himself to the victim
                new Conditional(!dodge, () => new Sequence(
                    new FacePosition(victim, character),
                    new Align(character, victim)
                )),
                // It's very important to face the victim towards the character
                // because if the victim face a differnet direction, the character does not do the swining animation
                // because the victim runs away. Even if they are close enough to attack, adding the Face method ensures the animation is correct always
                new FacePosition(character, victim),
                new Parallel(
                     new PlaySound(characterFemale ? "ATTACK1" : "ATTACK2", character),
                     new AnimateWithEvent(character, Character.Animations.Attack,
                        new Conditional(!dodge, () => new Parallel(
                            new Particle(victim, "Blood"),
                            new PlaySound(victimFemale ? "HIT1" : "HIT2", victim),
                            new Animate(victim, Character.Animations.Hit, CharacterAnimation.AnimationExitEvent.OnFinished)
                            ),
                            () => new Animate(victim, Character.Animations.Dodge, CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished))
                    )
                )
            ), character, victim));

            actions.Add(new EnableTargetInput(character));
            actions.Add(new EnableTargetInput(victim));

            return actions;
        }
    }
}
