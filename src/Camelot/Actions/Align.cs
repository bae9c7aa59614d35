/*
 * Moves a standing character onto the spot and facing of a target, easing position and yaw a
 * little each frame while driving the run animation from the distance covered. The constructor
 * resolves the target and rejects an item that sits on no surface. OnStart picks the exact
 * transform to align with: a surface position, an interactable arrow, an entity's default position
 * or the target itself. OnUpdate then lerps until movement and turning settle or the update cap is
 * hit. A sitting character, or a target character who is sitting, finishes at once.
 */
using Camelot.Entities;
using UnityEngine;
using Math = System.Math;

namespace Camelot.Actions 
{
	public class Align : Action
    {
        protected Transform target;
        protected Transform targetPosition;
        
        protected Character character;
        /// <summary>
        /// Distances below minDistance map to a near-zero run speed and distances above maxDistance
        /// map to full speed; see Normalize.
        /// </summary>
        private const float minDistance = 0.005f;
        private const float maxDistance = 0.5f;
        /// <summary>
        /// Counts OnUpdate calls; after maxUpdates (50) the action succeeds however close the
        /// character got.
        /// </summary>
        private int updateCounter;
        private int maxUpdates = 50;

        public override string Name => "Align";

        public override int ArgumentCount => 2;

        [Arguments (typeof (Character), typeof (IPosition))]
        public Align (params string[] args) : base (args)
        {
            // args[1] is the target; args[0], the character, is resolved later in OnStart.
            target = Place.Find (args[1]).transform;
            var item = target.gameObject.Item ();
            if (item && item.Surface == null)
            {
                throw new ActionArgumentException(this, ErrorMessages.itemNotOnSurface, args[1]);
            }
        }

        protected override void OnStart ()
        {
            character = Place.Find (Arguments[0]).Character ();

            if (!character.Standing)
            {
                Succeed();
                return;
            }

            if (target.Character() && !target.Character().Standing)
            {
                Succeed();
                return;
            }

            var surface = target.GetComponentInParent<Surface>();
            SurfacePosition sp = null;
            // A surface slot holding the target gives a ground position chosen relative to the
            // character. Otherwise an interactable's arrow or the entity's default position is
            // used, falling back to the target's own transform.
            if (surface && (sp = surface.GetPosition (target.transform)))
                targetPosition = sp.GetGroundPosition (character.transform);
            else if (target.Interactable ())
            {
                if (target.Interactable ().arrows.Count > 0)
                    targetPosition = target.Interactable ().Arrow (character.transform);
                else if (target.Entity ())
                    targetPosition = target.Entity ().DefaultPosition;
                else
                    targetPosition = target;
            }
            else
            {
                targetPosition = target;
            }
            
            float distance = Vector3.Distance (character.transform.position, targetPosition.position);
            // Starts the run animation scaled to the full distance still to cover.
            character.animation.Run(Normalize (distance));
        }
        protected override void OnUpdate ()
        {
            if(Status == Status.Running)
            {
                if(updateCounter++ >= maxUpdates)
                {
                    character.animation.Run (0f);
                    Succeed();
                    return;
                }

                var position = character.transform.position;
                // Keeps the character's own height, so only the horizontal position is pulled
                // toward the target.
                var newPosition = new Vector3 (targetPosition.position.x, character.transform.position.y, targetPosition.position.z);
                // A lerp factor of 2*deltaTime covers a fraction of the remaining gap each frame,
                // about 3.3% at 60 fps, so motion slows as the character nears the target.
                character.transform.position = Vector3.Lerp (character.transform.position, newPosition, 2f * Time.deltaTime);
                float moved = Vector3.Distance (character.transform.position, position);

                var eulerY = character.transform.eulerAngles.y;
                var step = Mathf.Min (6f * Time.deltaTime, 1f);

                character.transform.rotation = Quaternion.Lerp (character.transform.rotation, targetPosition.rotation, step);
                // Zeroing x and z of the quaternion leaves only rotation around the vertical axis,
                // so the character never tilts.
                character.transform.rotation = new Quaternion (0f, character.transform.rotation.y, 0f, character.transform.rotation.w);
                
                // Succeeds once a frame moves less than 0.2 units and the yaw did not change;
                // exact float equality means the turn must have fully stopped.
                if(moved < 0.2f && character.transform.eulerAngles.y == eulerY)
                {
                    character.animation.Run(0f);
                    Succeed();
                    return;
                }
                // The run speed is refreshed only on every second update, from the distance moved
                // this frame.
                if(updateCounter % 2 == 0)
                {
                    character.animation.Run(Normalize (moved));
                }
            }
        }

        /// <summary>
        /// Maps a distance linearly onto 0..1 between minDistance and maxDistance; e.g. 0.2525
        /// gives (0.2525-0.005)/0.495 = 0.5. Below the range it returns 0.001 rather than 0.
        /// </summary>
        private float Normalize(float distance)
        {
            if(distance < minDistance)
                return 0.001f;
            if(distance > maxDistance)
                return 1f;

            return Math.Min(1f, (distance - minDistance) / (maxDistance - minDistance));
        }
    }
}
