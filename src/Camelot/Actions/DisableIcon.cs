using System;
using UnityEngine;

using Camelot.Entities;
using Camelot.Extensions;
using Camelot.UI;

namespace Camelot.Actions
{
    /// <summary>
    /// Disables an icon in an object.
    /// </summary>
    [Serializable]
    public class DisableIcon : Action
    {

        /// <summary>
        /// The name of the action to perform.
        /// </summary>
        private string actionName;

        /// <summary>
        /// The target.
        /// </summary>
        private GameObject target;

        /// <summary>
        /// Name of the target.
        /// </summary>
        private String itemName;

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name { get { return "DisableIcon"; } }

        /// <summary>
        /// The number of arguments the action receives.
        /// </summary>
        public override int ArgumentCount { get { return 2; } }

        /// <summary>
        /// Constructs an object of this action using the specified arguments.
        /// </summary>
        /// <param name="arguments">The list of string arguments to use.</param>
        [Arguments(typeof(string), typeof(Entity))]
        public DisableIcon(params string[] arguments) : base(arguments)
        {
            actionName = arguments[0];
            itemName = arguments[1];
        }

        /// <summary>
        /// Performs the action.
        /// </summary>
        protected override void OnStart()
        {
            target = Place.Find(itemName);
            Interactable interactable = target.Interactable();
            if(interactable != null) { interactable.Disable(actionName); }

            // Also disable the icon in the UI
            Transform uiObject = UIManager.list.Find(itemName);
            if (uiObject != null)
            {
                Interactable uiInteractable = uiObject.Interactable();
                uiInteractable.Disable(actionName);
            }

            Succeed();
        }
    }
}
