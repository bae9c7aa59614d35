/*
 * Extension shortcuts that fetch a game component from a GameObject or a Transform. Each gives
 * null when the component is absent, as GetComponent does. The file also holds a helper that joins
 * the texts of any sequence.
 */
using System.Collections.Generic;
using System.Linq;
using Camelot.Entities;
using UnityEngine;

namespace Camelot
{
    /// <summary>
    /// Shortcuts to the game components of an object.
    /// </summary>
    public static class EntityExtensions
    {
        public static Character Character(this GameObject gameObject) => gameObject.GetComponent<Character>();
        public static Character Character(this Transform transform) => transform.GetComponent<Character>();
        public static Item Item(this GameObject gameObject) => gameObject.GetComponent<Item>();
        public static Entity Entity(this GameObject gameObject) => gameObject.GetComponent<Entity>();
        public static Entity Entity(this Transform transform) => transform.GetComponent<Entity>();
        public static Interactable Interactable(this GameObject gameObject) => gameObject.GetComponent<Interactable>();
        public static Interactable Interactable(this Transform transform) => transform.GetComponent<Interactable>();

        /// <summary>
        /// The items' texts joined by the separator.
        /// </summary>
        public static string ItemsToString<T>(this IEnumerable<T> items, string separator)
        {
            // A null item gives a null string, which string.Join writes as empty. For example, [1,
            // null, 3] with "," gives "1,,3". Sequence builds its argument text this way.
            return string.Join(separator, items.Select(item => item?.ToString()));
        }
    }
}
