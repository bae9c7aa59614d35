/*
 * Plays a piece of furniture's close animation and succeeds once the duration returned by Close
 * has elapsed; furniture without an animation succeeds immediately. Stopping the action while it
 * has an animation opens the furniture again.
 */
using Camelot.Entities;
using UnityEngine;

namespace Camelot.Actions
{
    public class Close : Subaction
    {
        public override string Name => "Close";
        public override int ArgumentCount => 1;
        /// <summary>
        /// Absolute deadline; it stays 0 when no animation runs, and the &gt; 0 test in OnUpdate
        /// then skips it.
        /// </summary>
        private float timeOut;
        private Furniture furniture;

        [Arguments(typeof(Furniture))]
        public Close(params string[] args) : base(args)
        {
        }

        protected override void OnUpdate()
        {
            if(Status == Status.Running)
            {
                if(timeOut > 0f && timeOut < Time.time)
                {
                    Succeed();
                }
            }
        }
        protected override void OnStart()
        {
            furniture = Place.Find(Arguments[0]).GetComponent<Furniture>();
            if (furniture.HasAnimation)
            {
                // No completion callback is passed, so success comes only from the timer in
                // OnUpdate.
                var duration = furniture.Close(null);
                timeOut = Time.time + duration;
            }
            else {
                Succeed();
            }
        }

        protected override void OnStop()
        {
            if(furniture && furniture.HasAnimation)
            {
                furniture.Open(null);
            }
        }
    }
}
