/*
 * Moves a copy of the Projectile prefab from the caster's effect position toward the target at a
 * fixed speed each frame. When the copy arrives, the action destroys it and succeeds. The optional
 * third argument is an HTML colour string, parsed in the constructor, so a bad colour throws
 * before the action starts. Stopping the action destroys the copy.
 */
using Camelot.Entities;
using UnityEngine;

namespace Camelot.Actions.Basic
{
    /// <summary>
    /// Sends the Projectile prefab from the caster to the target, tinted with the colour when one is
    /// given; succeeds on arrival.
    /// </summary>
    public class Projectile : Subaction
    {
        public override string Name => "Projectile";

        public override int ArgumentCount => 2;

        private const float speed = 8f;
        private Color color;
        private GameObject projectile;
        private Transform target;

        [Arguments(typeof(Character), typeof(Entity))]
        public Projectile(params string[] arguments) : base(arguments)
        {
            if (arguments.Length > 2 && arguments[2] != null && !ColorUtility.TryParseHtmlString(arguments[2], out color))
            {
                throw new ActionArgumentException(this, ErrorMessages.colorNotExisting, arguments[2]);
            }
        }

        protected override void OnStart()
        {
            var caster = Place.Find(Arguments[0]).Character().EffectPosition;
            var to = Place.Find(Arguments[1]);
            // A character is aimed at its EffectPosition. Any other entity or position is aimed at
            // its own transform.
            target = to.Character() ? to.Character().EffectPosition : to.transform;
            projectile = Object.Instantiate(PrefabManager.Get("Projectile"), caster);
            // The copy keeps its starting point after unparenting but no longer moves with the
            // caster.
            projectile.transform.SetParent(null);
            if (Arguments.Length > 2 && Arguments[2] != null)
            {
                foreach (var renderer in projectile.GetComponentsInChildren<Renderer>())
                {
                    renderer.material.color = color;
                }
            }
        }

        protected override void OnUpdate()
        {
            if (Status == Status.Running)
            {
                // MoveTowards never overshoots. At 8 units per second and 1/60 s per frame, each
                // step is about 0.133, and the last step lands exactly on the target, so the
                // equality test below holds.
                projectile.transform.position = Vector3.MoveTowards(projectile.transform.position, target.position, speed * Time.deltaTime);
                if (projectile.transform.position == target.position)
                {
                    Object.Destroy(projectile);
                    Succeed();
                }
            }
        }

        protected override void OnStop()
        {
            Object.Destroy(projectile);
        }
    }
}
