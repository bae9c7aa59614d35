/*
 * Declares the contracts for furniture with slots that entities occupy, and for entities that can
 * report the slot they occupy.
 */
namespace Camelot.Entities
{
    using System.Collections.Generic;
    using UnityEngine;

    public interface IOccupiable<T, E> where T : OccupiedPosition<E> where E : Entity
    {
        List<T> Positions { get; }

        T GetPosition(Transform transform);
    }

    public interface IPlaceable<T> where T : Entity
    {
        OccupiedPosition<T> GetOccupiedPosition();
    }
}
