/*
 * Looks up the named clip in the scene's SFX component and plays it through the named entity's
 * Sound component, then succeeds at once. An unknown sound name fails the action with
 * soundNotExisting before anything plays.
 */
using Camelot.Entities;
using UnityEngine;

namespace Camelot.Actions.Basic
{
    /// <summary>
    /// Plays one of the scene's sound effects on the entity.
    /// </summary>
    public class PlaySound : Subaction
    {
        public override string Name => "PlaySound";

        public override int ArgumentCount => 2;

        [Arguments(typeof(string), typeof(Entity))]
        public PlaySound(params string[] arguments) : base(arguments)
        {
        }

        protected override void OnStart()
        {
            var sfx = Object.FindObjectOfType<SFX>();
            if (!sfx.Contains(Arguments[0]))
            {
                Fail(ErrorMessages.soundNotExisting);
                return;
            }
            Place.Find(Arguments[1]).GetComponent<Sound>().Play(sfx.Get(Arguments[0]));
            Succeed();
        }
    }
}
