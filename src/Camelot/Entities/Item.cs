namespace Camelot.Entities
{
    using UnityEngine;

    /// <summary>
    /// An item that can lie on a surface or be held.
    /// </summary>
    public class Item : Entity
    {
        /// <summary>
        /// How far above its surface position the item rests.
        /// </summary>
        [SerializeField]
        private Vector3 surfaceOffset;

        /// <summary>
        /// The surface position the item lies on; null when it is elsewhere.
        /// </summary>
        public SurfacePosition Surface => GetComponentInParent<SurfacePosition>();

        public bool IsInLimbo => transform.parent == Place.Limbo.transform;

        public void AdjustSurfaceOffset()
        {
            transform.localPosition += surfaceOffset;
        }
    }
}
