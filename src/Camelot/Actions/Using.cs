/*
 * Runs a wrapped action sequence only after locking a list of named objects for it, retrying the
 * lock on each update until Locks grants it. The sequence's success or failure becomes this
 * action's, and both outcomes release the locks. Null names passed in are dropped.
 */
using Camelot.Subactions;
using System.Collections.Generic;
using System.Linq;

namespace Camelot.Actions
{
    public class Using : Subaction, IUsing
    {
        Action sequence;
        List<string> objectsToLock;

        public override string Name => "Using";

        public override int ArgumentCount => 1;

        public Using(Action sequence, params string[] objectsToLock) : base(new[] { sequence.ToString() })
        {
            this.objectsToLock = objectsToLock.Where(z => z != null).ToList();
            this.sequence = sequence;
        }

        protected override void OnUpdate()
        {
            if(Status == Status.Running)
            {
                switch (sequence.Status)
                {
                    case Status.Ready:
                        // If the lock is refused, the sequence stays Ready and the lock is tried
                        // again on the next update.
                        if(Locks.Lock(this, root, objectsToLock))
                        {
                            sequence.root = root;
                            sequence.Start();
                        }
                        break;
                    case Status.Running:
                        sequence.Update();
                        break;
                    case Status.Succeeded:
                        Succeed();
                        break;
                    case Status.Failed:
                        Fail(sequence.StatusMessage);
                        break;
                }
            }
        }

        /// <summary>
        /// Stopping passes on to the sequence; locks are released only in OnFail and OnSucceed.
        /// </summary>
        protected override void OnStop()
        {
            sequence.Stop();
        }

        protected override void OnFail()
        {
            Locks.Unlock(this, objectsToLock);
        }

        protected override void OnSucceed()
        {
            Locks.Unlock(this, objectsToLock);
        }
    }
}
