/*
 * Moves an entity to a new place, or to a named destination if one is given, through
 * PositionObject, then notifies listeners when the moved entity is a character. Before moving, it
 * records the entity's place (or limbo, for an item held there) and its local position, so that
 * stopping the action can put it back. All of this happens in OnStart, so the action succeeds
 * immediately.
 */
using Camelot.Entities;
using System;
using UnityEngine;

namespace Camelot.Actions
{
    public class Positioning : Subaction
    {
        public override string Name => "Positioning";

        public override int ArgumentCount => 1;

        PositionObject positioning;
        string name;
        string position;
        /// <summary>
        /// Optional third argument; it defaults to left.
        /// </summary>
        string hand = "left";
        GameObject target;
        GameObject originalPlace;
        Vector3 originalPosition;

        /// <summary>
        /// Raised after a character has been repositioned.
        /// </summary>
        internal static event Action<Character> PlaceHasChanged;

        [Arguments(typeof(Entity), typeof(Optional<IPosition>))]
        public Positioning(params string[] arguments) : base(arguments)
        {
            name = arguments[0];
            if(arguments.Length > 1)
            {
                position = arguments[1];
            }
            if (arguments.Length > 2)
            {
                hand = arguments[2];
            }
        }

        protected override void OnStart()
        {
            target = Place.Find(name);

            SetOrigin();

            var destination = FindDestination();
            
            positioning = new PositionObject(target, destination, hand);

            positioning.Handle();

            if (target.Character())
            {
                PlaceHasChanged?.Invoke(target.Character());
            }

            Succeed();
        }

        private GameObject FindDestination()
        {
            GameObject destination = null;

            if (position != null)
            {
                destination = Place.Find(position);
            }

            // Without a second argument this returns null, and PositionObject receives null as the
            // destination.
            return destination;
        }

        /// <summary>
        /// Runs before the move, so the recorded place and local position are the ones from before
        /// the move.
        /// </summary>
        private void SetOrigin()
        {
            if (target.GetComponent<Item>() && target.GetComponent<Item>().IsInLimbo)
            {
                originalPlace = Place.Limbo;
            }
            else if(target.Entity().CurrentPlace != null)
            {
                originalPlace = target.Entity().CurrentPlace.gameObject;
            }

            originalPosition = target.transform.localPosition;
        }

        protected override void OnStop()
        {
            if (originalPlace)
            {
                target.transform.SetParent(originalPlace.transform);
            }
            // The local position is restored after reparenting because it is relative to the
            // parent.
            target.transform.localPosition = originalPosition;
            base.OnStop();
        }

        protected override void OnSucceed()
        {
            base.OnSucceed();
        }
    }
}
