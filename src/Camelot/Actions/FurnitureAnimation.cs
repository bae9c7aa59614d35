/*
 * Opens or closes a piece of furniture, as chosen by the second argument, and succeeds when the
 * furniture's animation calls back; furniture without an animation succeeds immediately. Stopping
 * the action plays the opposite animation.
 */
using Camelot.Entities;
using UnityEngine;

namespace Camelot.Actions
{
    public class FurnitureAnimation : Subaction
    {
        /// <summary>
        /// The chosen value is stored as the second argument string and compared back in OnStart
        /// and OnStop.
        /// </summary>
        public enum Animation
        {
            Open,
            Close
        }

        public override string Name => "FurnitureAnimation";

        public override int ArgumentCount => 1;

        Furniture furniture;

        [Arguments(typeof(Furniture))]
        public FurnitureAnimation(string name, Animation animationType = Animation.Open) : base(new[] { name, animationType.ToString()})
        {
        }

        protected override void OnStart()
        {
            furniture = Place.Find(Arguments[0]).GetComponent<Furniture>();

            if (furniture.HasAnimation)
            {
                // Any value other than "Open" is treated as Close.
                if (Arguments[1] == Animation.Open.ToString())
                {
                    furniture.Open(Succeed);
                }
                else
                {
                    furniture.Close(Succeed);
                }
            }
            else
            {
                Succeed();
            }
        }

        protected override void OnStop()
        {
            // No HasAnimation check is made here; the reverse call goes to the furniture whenever
            // it was found.
            if (furniture)
            {
                if (Arguments[1] == Animation.Open.ToString())
                {
                    furniture.Close(null);
                }
                else
                {
                    furniture.Open(null);
                }
            }
        }
    }
}
