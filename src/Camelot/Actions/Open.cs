/*
 * Plays a piece of furniture's open animation and succeeds when the furniture calls back or when
 * the returned duration has passed, whichever comes first. Furniture without an animation succeeds
 * at once, and stopping the action closes it again.
 */
using Camelot.Entities;
using UnityEngine;

namespace Camelot.Actions
{
    public class Open : Subaction
    {
        public override string Name => "Open";
        public override int ArgumentCount => 1;
        Furniture furniture;
        /// <summary>
        /// Absolute deadline; it stays 0 when no animation was started, and OnUpdate then never
        /// acts on it.
        /// </summary>
        float timeOut;

        [Arguments(typeof(Furniture))]
        public Open(params string[] arguments) : base(arguments)
        {
        }

        protected override void OnStart()
        {
            furniture = Place.Find(Arguments[0]).GetComponent<Furniture>();
            if(furniture.HasAnimation)
            {
                var duration = furniture.Open(Succeed);
                timeOut = Time.time + duration;
            }
            else
            {
                Succeed();
            }
        }

        protected override void OnUpdate()
        {
            if(Status == Status.Running)
            {
                // Succeeds once the deadline passes, even if the callback has not fired yet.
                if (timeOut > 0f && timeOut < Time.time)
                {
                    Succeed();
                }
            }
        }

        protected override void OnStop()
        {
            if(furniture && furniture.HasAnimation)
            {
                furniture.Close(null);
            }
        }
    }
}
