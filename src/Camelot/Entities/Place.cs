namespace Camelot.Entities
{
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// A location of the story, such as a tavern or a street.
    /// </summary>
    public class Place : MonoBehaviour, IPosition
    {
        private static GameObject limbo;

        /// <summary>
        /// Where an entity arrives when it is sent to this place.
        /// </summary>
        public Transform Spawn;

        /// <summary>
        /// Holds what is out of the story.
        /// </summary>
        public static GameObject Limbo => limbo ? limbo : (limbo = new GameObject("Limbo"));

        /// <summary>
        /// The object of that name that is a place, a position or an entity; null if none.
        /// </summary>
        public static GameObject Find(string name)
        {
            return FindObjectsOfType<MonoBehaviour>().FirstOrDefault(z => z is IPosition && z.name == name)?.gameObject;
        }
    }
}
