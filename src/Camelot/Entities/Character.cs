/*
 * Defines the hair style, outfit and animation enums and the Character entity, which plays
 * animations, leaves seats and attaches items to its hands. Animate registers exit callbacks on
 * the CharacterAnimation component and then starts the state; each callback is keyed by the
 * Animator hash of a state name. Seating is not stored on the character: Standing and StandUp scan
 * every SeatPosition in the scene for one whose occupant is this character.
 */
namespace Camelot.Entities
{
    public enum HairStyles
    {
        BALD,
        BUN,
        STRAIGHT,
        SHORT,
        SHORT_BEARD,
        SHORT_FULL,
        LONG,
        SPIKY,
        PONYTAIL,
        MAGE,
        MAGE_BEARD,
        MAGE_FULL,
        MUSKETEER,
        MUSKETEER_BEARD,
        MUSKETEER_FULL,
        SHAVED
    }

    public enum Outfits
    {
        BEGGAR,
        PEASANT,
        HEAVYARMOUR,
        LIGHTARMOUR,
        NAKED,
        NOBLE,
        MERCHANT,
        PRIEST,
        QUEEN,
        KING,
        WITCH,
        WARLOCK,
        BANDIT
    }

    /// <summary>
    /// A person of the story.
    /// </summary>
    public class Character : Entity
    {
        public enum Animations
        {
            Idle,
            Attack,
            Hit,
            Dodge,
            Cast,
            CastSelf,
            Clap,
            FDance,
            MDance
        }

        public CharacterAnimation animation;
        public Controls.CharacterControl controls;
        public UnityEngine.Transform leftHand;
        public UnityEngine.Transform rightHand;

        /// <summary>
        /// Where effects and projectiles appear on the character.
        /// </summary>
        public UnityEngine.Transform EffectPosition;

        /// <summary>
        /// True while no seat holds the character.
        /// </summary>
        public bool Standing => System.Array.TrueForAll(FindObjectsOfType<SeatPosition>(), z => z.occupant != this);

        /// <summary>
        /// Plays the animation; onExit hears the state's exit events, and the end of the second part
        /// of a two-part animation as OnTwoPartAnimationFinished.
        /// </summary>
        public void Animate(Animations animation, System.Action<CharacterAnimation.AnimationExitEvent> onExit = null)
        {
            // The key is the Animator hash of the enum member's own name, so each Animations
            // member has to match a state name in the animator for its exit events to arrive.
            this.animation.OnAnimationFinished[UnityEngine.Animator.StringToHash(animation.ToString())] = onExit;
            // Each call assigns the TwoPart entry anew, so only the onExit of the latest Animate
            // call hears that a two-part animation fully finished; intermediate exit events of
            // that state are dropped.
            this.animation.OnAnimationFinished[UnityEngine.Animator.StringToHash(CharacterAnimation.TwoPart)] = e =>
            {
                if (e == CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished)
                {
                    onExit?.Invoke(CharacterAnimation.AnimationExitEvent.OnTwoPartAnimationFinished);
                }
            };
            this.animation.Play(animation.ToString());
        }

        /// <summary>
        /// Leaves the seat that holds the character.
        /// </summary>
        public void StandUp()
        {
            // Frees every seat position that holds this character, not only the first one; when
            // none holds it, nothing happens.
            foreach (var seat in FindObjectsOfType<SeatPosition>())
            {
                if (seat.occupant == this)
                {
                    seat.FreePosition();
                }
            }
        }

        public void HoldLeft(UnityEngine.GameObject item)
        {
            Hold(item, leftHand);
        }

        public void HoldRight(UnityEngine.GameObject item)
        {
            Hold(item, rightHand);
        }

        /// <summary>
        /// Parents the item to the hand and zeroes its local offset and rotation, so the item sits
        /// exactly at the hand transform and follows it.
        /// </summary>
        private void Hold(UnityEngine.GameObject item, UnityEngine.Transform hand)
        {
            item.transform.SetParent(hand);
            item.transform.localPosition = UnityEngine.Vector3.zero;
            item.transform.localRotation = UnityEngine.Quaternion.identity;
        }
    }
}
