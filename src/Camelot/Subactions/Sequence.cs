using System.Collections.Generic;
using System.Linq;
using Camelot.Actions;

namespace Camelot.Subactions
{
    /// <summary>
    /// Runs its actions one after another with its root; the first failure fails it, after the
    /// actions already done are stopped, newest first.
    /// </summary>
    public class Sequence : MultiAction
    {
        readonly List<Action> actions;

        public override string Name => "Sequence";

        public override int ArgumentCount => 0;

        public Sequence(params Action[] actions) : base(actions.ItemsToString(","))
        {
            this.actions = actions.ToList();
        }

        protected override List<Action> GetActions()
        {
            return actions;
        }
    }
}
