/*
 * Furniture that items are placed on; during editor validation, its slots are filled from its
 * children only when the serialized list is empty.
 */
namespace Camelot.Entities
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class Surface : Furniture, IOccupiable<SurfacePosition, Item>
    {
        [SerializeField]
        private List<SurfacePosition> positions;

        public List<SurfacePosition> Positions => this.positions;

        public new void OnValidate()
        {
            base.OnValidate();
            if (positions.Count == 0)
            {
                this.positions = this.GetComponentsInChildren<SurfacePosition>()?.ToList();
            }
        }

        /// <summary>
        /// With no transform, the first slot is returned, and First throws if there are none.
        /// Otherwise the result is the slot whose ground-level positions include that transform, or
        /// null.
        /// </summary>
        public SurfacePosition GetPosition(Transform transform = null)
        {
            if (transform == null)
            {
                return this.Positions.First();
            }

            return this.Positions.FirstOrDefault(z => z.groundLevelPositions != null && z.groundLevelPositions.Length > 0 && z.groundLevelPositions.FirstOrDefault(x => x.Equals(transform)));
        }
    }
}
