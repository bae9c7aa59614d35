namespace Camelot.Entities
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// The prefabs that actions make copies of.
    /// </summary>
    public class PrefabManager : MonoBehaviour
    {
        [SerializeField]
        private List<GameObject> prefabs;

        /// <summary>
        /// The prefab of that name, in any case.
        /// </summary>
        public static GameObject Get(string name)
        {
            return FindObjectOfType<PrefabManager>().prefabs.FirstOrDefault(z => z.name.ToUpper().Equals(name.ToUpper()));
        }
    }
}
