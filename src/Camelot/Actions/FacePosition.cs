/*
 * Turns a standing character in place until it faces a target position, rotating a fraction of the
 * way each frame and playing a left or right turn animation while the gap is large. The action
 * ends when the yaw stops changing, comes within 1 degree of the target direction, or after 50
 * updates. Every one of these endings switches both turn animations off. A character who is not
 * standing succeeds without turning.
 */
using Camelot.Entities;
using UnityEngine;

namespace Camelot.Actions
{
    public class FacePosition : Subaction
    {
        public override string Name => "FacePosition";
        public override int ArgumentCount => 2;

        private Character character;
        private Transform target;
        /// <summary>
        /// Makes sure at most one turn animation is started over the life of the action.
        /// </summary>
        private bool animateOnce;
        /// <summary>
        /// Counts updates; reaching maxUpdates forces success.
        /// </summary>
        private int stopCounter;
        private int maxUpdates = 50;

        [Arguments(typeof(Character), typeof(IPosition))]
        public FacePosition(params string[] args) : base(args)
        {
        }

        protected override void OnStart()
        {
            character = Place.Find(Arguments[0]).Character();
            target = Place.Find(Arguments[1]).transform;

            if (!character.Standing)
            {
                Succeed();
            }
        }

        protected override void OnUpdate()
        {
            if (Status == Status.Running)
            {
                if (character && character.Standing)
                {
                    stopCounter++;

                    if (stopCounter >= maxUpdates)
                    {
                        character.animation.Turn (true, false);
                        character.animation.Turn (false, false);
                        Succeed();
                        return;
                    }

                    // Direction from the character to the target, including any height difference;
                    // only its yaw ends up applied.
                    var to_rotation = Quaternion.LookRotation(target.position - character.transform.position);

                    var eulerY = character.transform.eulerAngles.y;
                    // Blend factor of 6*deltaTime, about 0.1 at 60 fps, capped at 1 so a very long
                    // frame snaps straight to the target.
                    var step = Mathf.Min(6f * Time.deltaTime, 1f);

                    character.transform.rotation = Quaternion.Lerp(character.transform.rotation, to_rotation, step);
                    // Keeps only the vertical-axis part of the rotation.
                    character.transform.rotation = new Quaternion(0f, character.transform.rotation.y, 0f, character.transform.rotation.w);

                    // Either the rotation has stalled or it is within 1 degree of the target yaw.
                    if (character.transform.eulerAngles.y == eulerY || Mathf.Abs(Mathf.DeltaAngle(character.transform.eulerAngles.y, to_rotation.eulerAngles.y)) < 1f)
                    {
                        character.animation.Turn(true, false);
                        character.animation.Turn(false, false);
                        Succeed();
                        return;
                    }
                    else if (stopCounter > 2 && Mathf.Abs(Mathf.DeltaAngle(character.transform.eulerAngles.y, to_rotation.eulerAngles.y)) > 3f)
                    {
                        // The sign of this frame's yaw change picks the turn animation: a negative
                        // change passes true as the first Turn argument, a positive one passes
                        // false.
                        if (Mathf.DeltaAngle(eulerY, character.transform.eulerAngles.y) < 0f)
                        {
                            if (!animateOnce)
                            {
                                animateOnce = true;
                                character.animation.Turn(true, true);
                            }
                        }
                        else if(Mathf.DeltaAngle(eulerY, character.transform.eulerAngles.y) > 0f)
                        {
                            if (!animateOnce)
                            {
                                animateOnce = true;
                                character.animation.Turn(false, true);
                            }
                        }
                    }
                }
            }
        }

        protected override void OnSucceed()
        {
        }
    }
}
