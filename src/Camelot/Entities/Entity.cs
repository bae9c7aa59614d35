namespace Camelot.Entities
{
    using UnityEngine;

    /// <summary>
    /// A named thing of the story: a character, an item or a piece of furniture.
    /// </summary>
    public class Entity : MonoBehaviour, IPosition
    {
        /// <summary>
        /// Where others stand to reach this entity.
        /// </summary>
        public Transform DefaultPosition;

        /// <summary>
        /// The place that holds this entity.
        /// </summary>
        public Place CurrentPlace => GetComponentInParent<Place>();
    }
}
