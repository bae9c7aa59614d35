/*
 * Finds audio clips in a serialized list by name, ignoring letter case; Get returns the first
 * match or null, and Contains reports whether any clip matches.
 */
namespace Camelot.Entities
{
    using System.Collections.Generic;
    using UnityEngine;
    using System.Linq;

    public class SFX : MonoBehaviour
    {
        [SerializeField]
        private List<AudioClip> list;

        public void OnValidate()
        {
        }

        internal AudioClip Get(string sound)
        {
            return this.list.FirstOrDefault(z => z.name.ToUpper().Equals(sound.ToUpper()));
        }

        internal bool Contains(string sound)
        {
            return this.list.Any(z => z.name.ToUpper().Equals(sound.ToUpper()));
        }
    }
}
