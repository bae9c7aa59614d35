/*
 * Plays clips by adding a new AudioSource to the object for each call, copying spatial blend,
 * volume and max distance from the required main source. New sources are kept in a list, so Stop
 * can end all of them or only the first one whose clip name matches, ignoring case. Entries that
 * are already destroyed are pruned before each stop.
 */
namespace Camelot.Entities
{
    using UnityEngine;
    using System.Collections.Generic;
    using SimpleJSON;
    using System.Linq;
    using Camelot.Extensions;

    [RequireComponent(typeof(AudioSource))]
    public class Sound : MonoBehaviour
    {
        [SerializeField]
        private AudioSource main;
        private List<AudioSource> sources = new List<AudioSource>();

        public void OnValidate()
        {
            this.main = this.GetComponent<AudioSource>();
        }

        public void Play(AudioClip clip, bool loop = false)
        {
            AudioSource source = this.gameObject.AddComponent<AudioSource>();
            source.loop = loop;
            source.dopplerLevel = 0f;
            source.spatialBlend = main.spatialBlend;
            source.volume = main.volume;
            source.maxDistance = main.maxDistance;
            source.clip = clip;
            source.Play();

            if (!loop)
            {
                // One-shot sources destroy themselves after the clip's length, while looping ones
                // last until a Stop call removes them.
                Destroy(source, source.clip.length);
            }

            this.sources.Add(source);
        }

        internal void Stop()
        {
            // Destroyed Unity components compare equal to null, so this drops sources whose
            // one-shot clips already finished.
            this.sources = this.sources.Where(z => z != null).ToList();

            for (int i = 0; i < sources.Count; i++)
            {
                Destroy(this.sources[i]);
            }
        }

        internal bool Stop(string sound)
        {
            this.sources = this.sources.Where(z => z != null).ToList();
            AudioSource source = this.sources.FirstOrDefault(z => z.clip.name.ToUpper().Equals(sound.ToUpper()));

            if (source)
            {
                Destroy(source);
            }
            else
            {
                return false;
            }

            return true;
        }
    }
}
