using System.Collections.Generic;
using UnityEngine;

using Camelot.Entities;
using Camelot.Extensions;

namespace Camelot.Actions
{
    /// <summary>
    /// Used to perform multiple actions at the same time as if it were one action.
    /// Failure of the a sub action leads to the failure of this action.
    ///
    /// Note: Inheritance of this class requires the GetActions() method to be implemented,
    /// so the sub actions will be easily obtainable whenever the action is performed,
    /// and not just in the constructor.
    /// </summary>
    public abstract class MultiAction : Action
    {

        /// <summary>
        /// The list of sub actions of this action.
        /// </summary>
        List<Action> actions;

        /// <summary>
        /// Index of the current action being run from the list of sub action.
        /// </summary>
        int currentActionIndex;

        /// <summary>
        /// Constructs an object of this action using the specified arguments.
        /// </summary>
        /// <param name="arguments">The list of string arguments to use.</param>
        public MultiAction(params string[] arguments) : base(arguments)
        {
        }

        public virtual List<GameObject> GetObjectsToLock()
        {
            List<GameObject> objectsToLock = new List<GameObject>();
            foreach(string argument in Arguments)
            {
                GameObject go = Place.Find(argument);
                if(go != null)
                {
                    if(go.Character() || go.Item() || go.Furniture())
                    {
                        objectsToLock.Add(go);
                    }
                }
            }
            return objectsToLock;
        }

        protected abstract List<Action> GetActions();

        protected sealed override void OnStart()
        {
        }

        protected sealed override void OnUpdate()
        {
            if (actions == null)
            {
                try
                {
                    actions = GetActions();
                }
                catch (ActionArgumentException e)
                {
                    throw new ActionArgumentException(this, e.Message);
                }
            }
            if (actions == null)
            {
                Succeed();
            }
            else if (Status == Status.Running)
            {
                RunActions();
            }
        }

        /// <summary>
        /// Runs all sub actions in sequential order.
        /// </summary>
        void RunActions()
        {
            if (currentActionIndex >= actions.Count)
            {
                Succeed();
                return;
            }

            Action subaction = actions[currentActionIndex];

            switch (subaction.Status)
            {
                case Status.Ready:

                    Debug.Log("<color=blue>STARTED</color><color=purple>SUB</color> " + subaction.ToString());

                    subaction.root = root;

                    subaction.Start();

                    break;

                case Status.Running:

                    subaction.Update();

                    break;

                case Status.Succeeded:

                    Debug.Log("<color=green>SUCCEEDED</color><color=purple>SUB</color> " + subaction.ToString());


                    currentActionIndex++;

                    break;

                case Status.Failed:

                    Debug.Log("<color=red>FAILED</color><color=purple>SUB</color> " + subaction.ToString());

                    // Stop all previous subactions in reverse order
                    for(int i = currentActionIndex - 1; i >= 0; i--)
                    {
                        actions[i].Stop();
                    }

                    this.Fail(subaction.StatusMessage);

                    break;
            }

        }

        protected override void OnStop()
        {
            // Stop the running subaction, then all previous subactions in reverse order
            if (actions != null && currentActionIndex < actions.Count && actions[currentActionIndex].Status == Status.Running)
            {
                actions[currentActionIndex].Stop();
            }
            for (int i = currentActionIndex - 1; i >= 0; i--)
            {
                actions[i].Stop();
            }
        }
    }
}
