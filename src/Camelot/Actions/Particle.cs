/*
 * Spawns the named particle prefab at a character's effect position, destroys the spawned copy
 * after 4 seconds, and succeeds immediately. The first argument names the character and the second
 * names the prefab.
 */
using Camelot.Entities;
using UnityEngine;

namespace Camelot.Actions
{
    public class Particle : Subaction
    {
        public override string Name => "Particle";
        public override int ArgumentCount => 2;
        string particleName;
        GameObject target;

        [Arguments(typeof(Character))]
        public Particle(params string[] arguments) : base(arguments)
        {
        }

        protected override void OnStart()
        {
            particleName = Arguments[1];
            target = Place.Find(Arguments[0]);
            Object.Destroy(
                Object.Instantiate(PrefabManager.Get(particleName),
                                   target.Character().EffectPosition),
                4f);
            Succeed();
        }
    }
}
