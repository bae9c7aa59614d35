using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Camelot.Entities;
using Camelot.Extensions;
using Camelot.Subactions;

namespace Camelot.Actions
{
    /// <summary>
    /// Holds locks for characters to prevent them from
    /// being targeted by multiple actions.
    /// </summary>
    public class Locks
    {
        /// <summary>
        /// The current list of characters(only indexes)
        /// that are in use and the actions using them.
        /// </summary>
        static Dictionary<string, Owner> list = new Dictionary<string, Owner>();
        class Owner
        {
            public Owner(IUsing usingAction, Action root)
            {
                this.usingAction = usingAction;
                this.root = root;
            }

            public IUsing usingAction { get; set; }
            public Action root { get; set; }
        }
        static bool locking;

        /// <summary>
        /// Is a character currently in use by an action
        /// other than the specified root.
        /// </summary>
        internal static bool IsLocked(string item, Action root = null)
        {
            return list.ContainsKey(item) && (root == null || !list[item].root.Equals(root));
        }

        /// <summary>
        /// Unlock a list of entities.
        /// </summary>
        internal static void Unlock(IUsing usingAction, List<string> objects)
        {
            objects.ForEach(delegate (string gameObject)
            {
                if(gameObject != null && list.ContainsKey(gameObject) && list[gameObject].usingAction.Equals(usingAction))
                {
                    list.Remove(gameObject);
                }
            });
        }

        /// <summary>
        /// Tries to lock all the entities specified in the entity list.
        /// </summary>
        internal static bool Lock(IUsing usingAction, Action root, List<string> objectsToLock)
        {
            if (!locking && objectsToLock.All((z) => z == null || !list.ContainsKey(z) || list[z].root.Equals(root)))
            {
                locking = true;
                foreach(string item in objectsToLock)
                {
                    if(item != null)
                    {
                        GameObject go = Place.Find(item);
                        if (!go)
                        {
                            continue;
                        }
                        if(go.Character() || go.Item() || go.Furniture())
                        {
                            if (!list.ContainsKey(item))
                            {
                                list.Add(item, new Owner(usingAction, root));
                            }
                            if (go.Character())
                            {
                                go.Character().controls.EnableNavMeshObstacle();
                            }
                        }
                    }
                }
                locking = false;
                return true;
            }
            return false;
        }
    }
}
