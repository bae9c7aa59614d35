namespace Camelot.Entities
{
    using UnityEngine;

    /// <summary>
    /// Furniture; one with an Animator can open and close.
    /// </summary>
    public class Furniture : Entity
    {
        [SerializeField]
        private Animator animator;

        public bool RequiresAgentToClose;
        public Character.Animations agentCloseAnimation;

        private System.Action done;
        private float doneAt;

        public bool HasAnimation => animator;

        public void OnValidate()
        {
            animator = GetComponent<Animator>();
        }

        public float Open(System.Action done)
        {
            return Play("Open", done);
        }

        public float Close(System.Action done)
        {
            return Play("Close", done);
        }

        /// <summary>
        /// Plays the state, returns its length and calls done once it has played.
        /// </summary>
        private float Play(string state, System.Action done)
        {
            animator.Play(state);
            var length = animator.GetCurrentAnimatorStateInfo(0).length;
            this.done = done;
            doneAt = Time.time + length;
            return length;
        }

        void Update()
        {
            if (done != null && Time.time >= doneAt)
            {
                var action = done;
                done = null;
                action();
            }
        }
    }
}
