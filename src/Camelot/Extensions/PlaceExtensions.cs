using Camelot.Entities;
using UnityEngine;

namespace Camelot.Extensions
{
    /// <summary>
    /// Where an object stands, and moving it out of the story.
    /// </summary>
    public static class PlaceExtensions
    {
        public static Furniture Furniture(this GameObject gameObject) => gameObject.GetComponent<Furniture>();
        public static Place Place(this GameObject gameObject) => gameObject.GetComponent<Place>();

        /// <summary>
        /// The place that holds the object.
        /// </summary>
        public static Place CurrentPlace(this GameObject gameObject) => gameObject.GetComponentInParent<Place>();

        /// <summary>
        /// Moves the object into limbo.
        /// </summary>
        public static void Banish(this GameObject gameObject)
        {
            gameObject.transform.SetParent(Entities.Place.Limbo.transform);
        }

        /// <summary>
        /// The child of that name; with recursive, the first of that name at any depth.
        /// </summary>
        public static Transform Find(this Transform transform, string name, bool recursive)
        {
            var found = transform.Find(name);
            for (int i = 0; recursive && !found && i < transform.childCount; i++)
            {
                found = transform.GetChild(i).Find(name, true);
            }
            return found;
        }
    }
}
