/*
 * Runs a set of child actions side by side, starting all of them together and updating each
 * running one every frame. It succeeds once all children have succeeded and fails as soon as any
 * child fails, stopping those still running. Each child is given this action's root before it
 * starts.
 */
using System.Collections.Generic;
using System.Linq;

namespace Camelot.Actions
{
    public sealed class Parallel : Subaction
    {
        readonly IEnumerable<Action> actions;

        public override string Name => "Parallel";

        public override int ArgumentCount => 0;

        /// <summary>
        /// The single argument is the children's names joined with commas.
        /// </summary>
        public Parallel(params Action[] actions) : base(new[] { actions.ItemsToString(",") })
        {
            this.actions = actions;
        }

        protected override void OnStart()
        {
            foreach (var action in actions)
            {
                action.root = root;
                action.Start();
            }
        }

        protected override void OnUpdate()
        {
            var count = 0;

            foreach (var action in actions)
            {
                switch (action.Status)
                {
                    case Status.Running:
                        action.Update();
                        break;
                    case Status.Succeeded:
                        count++;
                        break;
                    case Status.Failed:
                        // A failed child stops the others before this action fails with that
                        // child's message.
                        StopRunningActions();
                        Fail(action.StatusMessage);
                        break;
                }
            }

            // Counts only children that had already succeeded at the start of this pass, so
            // success is reported one update after the last child finishes. An empty set succeeds
            // on the first update, since 0 equals 0.
            if(count == actions.Count())
            {
                Succeed();
            }
        }

        void StopRunningActions()
        {
            foreach (var action in actions)
            {
                if (action.Status == Status.Running)
                {
                    action.Stop();
                }
            }
        }
    }
}
