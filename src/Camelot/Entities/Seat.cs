/*
 * Furniture that characters sit on; its seat slots are rebuilt from its children each time the
 * editor validates it.
 */
namespace Camelot.Entities
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class Seat : Furniture, IOccupiable<SeatPosition, Character>
    {
        [SerializeField]
        private List<SeatPosition> positions;

        public List<SeatPosition> Positions => this.positions;

        public new void OnValidate()
        {
            base.OnValidate();
            this.positions = this.GetComponentsInChildren<SeatPosition>()?.ToList();
        }

        /// <summary>
        /// The transform is ignored; the first seat is returned, or null when the list is empty.
        /// </summary>
        public SeatPosition GetPosition(Transform transform)
        {
            return this.Positions.FirstOrDefault();
        }
    }
}
