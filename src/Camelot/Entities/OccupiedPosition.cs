namespace Camelot.Entities
{
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// A spot that holds one entity at a time.
    /// </summary>
    public class OccupiedPosition<E> : MonoBehaviour where E : Entity
    {
        public E occupant { get; private set; }

        public bool CanOccupy(E entity)
        {
            return !occupant || occupant == entity;
        }

        public void Occupy(E entity)
        {
            occupant = entity;
        }

        public void FreePosition()
        {
            occupant = null;
        }
    }

    /// <summary>
    /// A spot on a surface for an item, reached from the ground-level positions around it.
    /// </summary>
    public class SurfacePosition : OccupiedPosition<Item>
    {
        public Transform[] groundLevelPositions;

        /// <summary>
        /// The ground-level position nearest to the character.
        /// </summary>
        public Transform GetGroundPosition(Transform character)
        {
            return groundLevelPositions.OrderBy(z => Vector3.Distance(z.position, character.position)).FirstOrDefault();
        }
    }

    /// <summary>
    /// A spot to sit on.
    /// </summary>
    public class SeatPosition : OccupiedPosition<Character>
    {
    }
}
