// Stand-in for the Unity engine (not the real one): only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(string name, string tag, float length)
        {
            fullPathHash = Animator.StringToHash(name);
            tagHash = Animator.StringToHash(tag);
            this.length = length;
        }

        public int fullPathHash { get; }
        public int tagHash { get; }
        public float length { get; }

        public bool IsName(string name) => Animator.StringToHash(name) == fullPathHash;
    }

    public class Animator : Behaviour
    {
        private sealed class State
        {
            public string Name;
            public string Tag;
            public float Length;
            public string Next;
            public StateMachineBehaviour[] Behaviours;
        }

        private const float TransitionDuration = 0.1f;
        private List<State> states = new List<State>();
        private State current;
        private State target;
        private float stateTime;
        private float transitionTime;
        private bool inTransition;
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        private Vector3[] ikPositions = new Vector3[4];

        public bool applyRootMotion { get; set; }

        /// <summary>Stand-in only: the last weight passed to SetLookAtWeight.</summary>
        public float LookAtWeight { get; private set; }

        /// <summary>Stand-in only: the last position passed to SetLookAtPosition.</summary>
        public Vector3 LookAtPosition { get; private set; }

        internal override void OnCloned()
        {
            base.OnCloned();
            states = new List<State>(states);
            floats = new Dictionary<string, float>(floats);
            ikPositions = (Vector3[])ikPositions.Clone();
        }

        /// <summary>Stand-in only: the first state added is the default; next may be null (the state then stays).</summary>
        public void AddState(string name, string tag, float length, string next, params StateMachineBehaviour[] behaviours)
        {
            states.Add(new State { Name = name, Tag = tag, Length = length, Next = next, Behaviours = (StateMachineBehaviour[])behaviours?.Clone() ?? new StateMachineBehaviour[0] });
        }

        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                hash = (hash ^ b) * 16777619;
            }
            return (int)hash;
        }

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
        /// <summary>Stand-in only: no state of this stand-in reads bools, so the value is not kept.</summary>
        public void SetBool(string name, bool value)
        {
        }

        /// <summary>Stand-in only: IK goals are not blended, so the weight is not kept.</summary>
        public void SetIKPositionWeight(AvatarIKGoal goal, float value)
        {
        }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) => ikPositions[(int)goal] = goalPosition;
        public Vector3 GetIKPosition(AvatarIKGoal goal) => ikPositions[(int)goal];
        public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight) => LookAtWeight = weight;
        public void SetLookAtPosition(Vector3 lookAtPosition) => LookAtPosition = lookAtPosition;

        /// <summary>
        /// The layerIndex is ignored here and in GetCurrentAnimatorStateInfo, since this stub has a
        /// single layer.
        /// </summary>
        public bool IsInTransition(int layerIndex) => inTransition;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => current == null ? default : Info(current);

        private static AnimatorStateInfo Info(State s) => new AnimatorStateInfo(s.Name, s.Tag, s.Length);

        /// <summary>
        /// The state switches at once, and OnStateExit and OnStateEnter run before Play returns;
        /// Unity applies Play on the animator's next update.
        /// </summary>
        public void Play(string stateName)
        {
            State s = states.Find(st => st.Name == stateName);
            if (s == null)
            {
                Debug.LogWarning("Animator.Play: no state named " + stateName);
                return;
            }
            inTransition = false;
            if (current != null)
            {
                Notify(current, (b, i) => b.OnStateExit(this, i, 0));
            }
            Enter(s);
        }

        private void Enter(State s)
        {
            current = s;
            stateTime = 0f;
            Notify(s, (b, i) => b.OnStateEnter(this, i, 0));
        }

        private void Notify(State s, Action<StateMachineBehaviour, AnimatorStateInfo> call)
        {
            foreach (StateMachineBehaviour b in s.Behaviours)
            {
                try
                {
                    call(b, Info(s));
                }
                catch (Exception e)
                {
                    Scripts.Report(e);
                }
            }
        }

        internal void Step()
        {
            if (current == null && states.Count > 0)
            {
                Enter(states[0]);
            }
            if (current != null)
            {
                stateTime += Time.deltaTime;
                // A state with a Next moves on after Length seconds through a fixed 0.1-second
                // transition; Unity takes exit times, durations and conditions from the
                // controller's transitions.
                if (inTransition && (transitionTime += Time.deltaTime) >= TransitionDuration - 1e-5f)
                {
                    inTransition = false;
                    Notify(current, (b, i) => b.OnStateExit(this, i, 0));
                    Enter(target);
                }
                else if (!inTransition && current.Next != null && stateTime >= current.Length - 1e-5f)
                {
                    target = states.Find(st => st.Name == current.Next);
                    inTransition = target != null;
                    transitionTime = 0f;
                    if (target == null)
                    {
                        Debug.LogWarning("Animator: no state named " + current.Next);
                        current.Next = null;
                    }
                }
                Notify(current, (b, i) => b.OnStateUpdate(this, i, 0));
                if (inTransition)
                {
                    Notify(target, (b, i) => b.OnStateUpdate(this, i, 0));
                }
            }
            foreach (Component c in gameObject.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed)
                {
                    // OnAnimatorIK is called on every enabled script of the object at each step;
                    // Unity calls it only for layers with IK Pass turned on.
                    Scripts.Call(mb, "OnAnimatorIK", 0);
                }
            }
        }
    }
}
