namespace Camelot.Entities
{
    using UnityEngine;

    /// <summary>
    /// A named spot in a place.
    /// </summary>
    public class Position : MonoBehaviour, IPosition
    {
    }

    /// <summary>
    /// A way out of a place; a path is entered at In.
    /// </summary>
    public class Portal : MonoBehaviour
    {
        public bool isPath;
        public Transform In;
    }
}
