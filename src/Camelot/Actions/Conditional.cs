/*
 * Chooses between two action factories when it is built, then runs the chosen action as its own
 * child and mirrors that child's success or failure. Only the factory for the branch taken is
 * invoked. With a false condition and no false factory there is nothing to run, and the action
 * succeeds at once.
 */
using System;

namespace Camelot.Actions
{
    public class Conditional : Subaction
    {
        readonly Action action;

        public override string Name => "Conditional";

        public override int ArgumentCount => 2;

        public Conditional(bool condition, Func<Action> conditionTrue, Func<Action> conditionFalse = null) : base(new [] { condition.ToString(), "conditional" })
        {
            action = condition ? conditionTrue() : conditionFalse?.Invoke();
        }

        protected override void OnStart()
        {
            if(action == null)
            {
                Succeed();
                return;
            }

            // The child shares this action's root before it starts.
            action.root = root;
            action.Start();
        }

        protected override void OnUpdate()
        {
            if(Status == Status.Running)
            {
                // A child that is still Ready is left untouched.
                switch (action.Status)
                {
                    case Status.Running:
                        action.Update();
                        break;
                    case Status.Succeeded:
                        Succeed();
                        break;
                    case Status.Failed:
                        Fail(action.StatusMessage);
                        break;
                }
            }
        }

        protected override void OnStop()
        {
            action?.Stop();
        }
    }
}
