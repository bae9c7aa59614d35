using System;
using UnityEngine;

using Camelot.Entities;
using Camelot.UI;
using Camelot.Extensions;

namespace Camelot.Actions
{
    /// <summary>
    /// Enables an icon in an object.
    /// </summary>
    [Serializable]
    public class EnableIcon : Action
    {

        /// <summary>
        /// The name of the action to perform.
        /// </summary>
        String actionName;

        /// <summary>
        /// The icon to use.
        /// </summary>
        String icon;

        /// <summary>
        /// The target.
        /// </summary>
        GameObject item;

        /// <summary>
        /// Name of the target.
        /// </summary>
        String itemName;

        /// <summary>
        /// The description displayed in the icon button.
        /// </summary>
        String description = string.Empty;

        /// <summary>
        /// If true, the icon is also set as the default icon.
        /// </summary>
        bool defaultAction;

        /// <summary>
        /// The name of the action.
        /// </summary>
        public override string Name { get { return "EnableIcon"; } }

        /// <summary>
        /// The number of arguments the action receives.
        /// </summary>
        public override int ArgumentCount { get { return 3; } }

        /// <summary>
        /// Constructs an object of this action using the specified arguments.
        /// </summary>
        /// <param name="arguments">The list of string arguments to use.</param>
        [Arguments(typeof(string), typeof(string), typeof(Entity), typeof(Optional<string>), typeof(Optional<string>))]
        public EnableIcon(params string[] arguments) : base(arguments)
        {
            actionName = arguments[0];
            icon = arguments[1];
            itemName = arguments[2];
            if (arguments.Length > 3)
            {
                description = arguments[3];
            }
            if (arguments.Length > 4 && !arguments[4].ToLower().Equals("false"))
            {
                defaultAction = true;
            }
        }

        /// <summary>
        /// Performs the action.
        /// </summary>
        protected override void OnStart()
        {
            Interactable interactable = Place.Find(itemName).Interactable();
            if(interactable != null)
            {
                interactable.Enable(actionName, icon, description, defaultAction);

                // Also enable the icon in the UI
                Transform uiObject = UIManager.list.Find(itemName);
                if (uiObject != null)
                {
                    Interactable uiInteractable = uiObject.Interactable();
                    uiInteractable.Enable(actionName, icon, description, defaultAction);
                }
                Succeed();
            }
            else
            {
                throw new Exception("The entity gameobject must have an interactable script attached to it");
            }
            
        }
    }
}
