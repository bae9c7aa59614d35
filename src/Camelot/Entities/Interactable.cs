namespace Camelot.Entities
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// The icons of the actions a player can choose on an object, and the arrows where a character
    /// stands to use it.
    /// </summary>
    public class Interactable : MonoBehaviour
    {
        public List<Arrow> arrows;

        /// <summary>
        /// Icon and description of each enabled action, by action name.
        /// </summary>
        internal Dictionary<string, (string icon, string description)> icons = new Dictionary<string, (string icon, string description)>();
        internal string defaultAction;

        /// <summary>
        /// The arrow nearest to the given transform.
        /// </summary>
        public Arrow Arrow(Transform from)
        {
            return arrows.OrderBy(z => Vector3.Distance(z.transform.position, from.position)).FirstOrDefault();
        }

        public void Enable(string action, string icon, string description, bool isDefault)
        {
            icons[action] = (icon, description);
            if (isDefault)
            {
                defaultAction = action;
            }
        }

        public void Disable(string action)
        {
            icons.Remove(action);
            if (defaultAction == action)
            {
                defaultAction = null;
            }
        }
    }
}
