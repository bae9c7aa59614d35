/*
 * Moves a target object to a destination object and decides how from what each object is. Items go
 * into a character's hand or onto a surface slot. Other objects teleport to a place's spawn, or to
 * a spot inside the place that contains the destination. Anything without a usable destination is
 * banished. Handle is the entry point, and the private helpers find the exact transform or surface
 * slot before moving the target.
 */
namespace Camelot.Entities
{
    using Camelot.Extensions;
    using System.Collections.Generic;
    using UnityEngine;

    public class PositionObject
    {
        private static Dictionary<Transform, Dictionary<int, GameObject>> usedPositions = new Dictionary<Transform, Dictionary<int, GameObject>>();

        private GameObject target;
        private GameObject position;
        private int positionIndex;
        private bool rightHand;
        private GameObject random;

        /// <summary>
        /// Any hand string other than exactly "left" selects the right hand; for example, "right"
        /// and "Left" both do.
        /// </summary>
        public PositionObject(GameObject target, GameObject position, string hand = "left", int positionIndex = -1)
        {
            this.target = target;
            this.position = position;
            this.positionIndex = positionIndex;
            this.rightHand = hand != "left";
        }

        /// <summary>
        /// The checks run in order: a missing destination banishes the target, an item goes into a
        /// character's hand or onto a surface, and a non-item goes to a place or else into the
        /// place that contains the destination.
        /// </summary>
        public void Handle()
        {
            if (!position)
            {
                this.target.Banish();
            }
            else if (this.target.Item())
            {
                if (this.position.Character())
                {
                    this.Hold(this.position);
                }
                else
                {
                    this.PutOnSurface(position);
                }
            }
            else if (position.Place())
            {
                this.Teleport(position);
            }
            else if (position.CurrentPlace())
            {
                // The destination lies inside a place, so the target is parented to that place,
                // and FindPosition positions it at the destination object itself rather than at
                // the spawn.
                this.Teleport(position.CurrentPlace().gameObject, this.position);
            }
            else
            {
                this.target.Banish();
            }
        }

        /// <summary>
        /// A Surface on the destination itself gives its first slot. Otherwise a Surface on a
        /// parent is asked for the slot whose ground-level positions include the destination's
        /// transform. If no slot is found, the item is banished.
        /// </summary>
        private void PutOnSurface(GameObject position)
        {
            SurfacePosition surface = null;

            Surface s = position.GetComponent<Surface>();
            Item item = this.target.Item();

            if (s)
            {
                surface = s.GetPosition();
            }
            else if (s = position.GetComponentInParent<Surface>())
            {
                surface = s.GetPosition(this.position.transform);
            }

            if (!surface)
            {
                target.Banish();
            }
            else
            {
                // An occupied slot is emptied first, so the new item displaces whatever was there
                // instead of failing to be placed.
                if (!surface.CanOccupy(item))
                {
                    surface.FreePosition();
                }

                item.transform.SetParent(surface.transform);
                item.transform.localRotation = new Quaternion();
                item.transform.localPosition = new Vector3();

                surface.Occupy(item);
                item.AdjustSurfaceOffset();
            }
        }

        private void Teleport(GameObject location, GameObject position = null)
        {
            Transform p = this.FindPosition(location, ref position);

            if (!p)
            {
                target.Banish();
            }
            else
            {
                Character character = this.target.Character();
                if (character)
                {
                    // A character is unseated before it moves, so no seat still lists it as
                    // occupant after it leaves.
                    character.StandUp();
                }

                // World position and rotation are copied before SetParent, and SetParent keeps the
                // world pose by default, so the target ends exactly at p under its new parent.
                target.transform.position = p.transform.position;
                target.transform.rotation = p.transform.rotation;
                target.transform.SetParent(location.transform);
            }
        }

        /// <summary>
        /// A destination with a Position component is used as is. An entity without one uses its
        /// portal's In transform if it is a path portal, otherwise its DefaultPosition. With no
        /// destination, a place's Spawn is used. A null result means nowhere was found, and the
        /// caller banishes the target.
        /// </summary>
        private Transform FindPosition(GameObject location, ref GameObject position)
        {
            Transform p = null;
            if (position)
            {
                p = position.transform;
                if (!position.GetComponent<Position>() && position.Entity())
                {
                    if (position.GetComponent<Portal>() && position.GetComponent<Portal>().isPath)
                    {
                        p = position.GetComponent<Portal>().In;
                    }
                    else
                    {
                        p = position.Entity().DefaultPosition;
                    }
                }
            }
            else if (location.Place())
            {
                p = location.Place().Spawn;
            }

            return p;
        }

        private void Hold(GameObject character)
        {
            if (rightHand)
            {
                character.Character().HoldRight(target);
            }
            else
            {
                character.Character().HoldLeft(target);
            }
        }
    }
}
