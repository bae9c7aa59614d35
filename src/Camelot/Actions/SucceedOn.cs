/*
 * Runs a key action and an optional action together, and only the key decides the outcome. When
 * the key succeeds or fails, this action does the same and stops the optional action if it is
 * still running. The optional action's own success or failure has no effect. Both actions share
 * this action's root.
 */
namespace Camelot.Actions
{
    public class SucceedOn : Subaction
    {
        public override string Name => "SucceedOn";

        public override int ArgumentCount => 2;

        readonly Action key;
        readonly Action optional;

        public SucceedOn(Action key, Action optional) : base(new []{ key.ToString(), optional.ToString() })
        {
            this.key = key;
            this.optional = optional;
        }

        protected override void OnStart()
        {
            key.root = root;
            optional.root = root;
            key.Start();
            optional.Start();
        }

        protected override void OnUpdate()
        {
            // Status is checked before updating, so a key that finishes during an update is seen
            // on the next call.
            if(key.Status == Status.Succeeded)
            {
                if (optional.Status == Status.Running)
                {
                    optional.Stop();
                }

                Succeed();
                return;
            }

            if (key.Status == Status.Failed)
            {
                if (optional.Status == Status.Running)
                {
                    optional.Stop();
                }

                Fail(key.StatusMessage);
                return;
            }

            // While undecided, both children that are still running get one update each.
            if (key.Status == Status.Running)
            {
                key.Update();
            }

            if (optional.Status == Status.Running)
            {
                optional.Update();
            }
        }
    }
}
