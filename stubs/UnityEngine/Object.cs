// Stand-in for the Unity engine (not the real one): only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private static readonly List<(Object obj, float due)> pending = new List<(Object, float)>();
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static implicit operator bool(Object o) => !IsNull(o);

        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other == null ? destroyed : ReferenceEquals(this, other);

        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        /// <summary>Schedules destruction at Time.time + t, carried out at the end of a frame.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (!IsNull(obj))
            {
                pending.Add((obj, Time.time + t));
            }
        }

        internal static void ProcessDestroys()
        {
            int i;
            while ((i = pending.FindIndex(p => p.due <= Time.time)) >= 0)
            {
                Object obj = pending[i].obj;
                pending.RemoveAt(i);
                if (obj.destroyed)
                {
                    continue;
                }
                if (obj is GameObject go)
                {
                    go.transform.parent?.children.Remove(go.transform);
                    DestroyGameObject(go);
                }
                else if (obj is Component c && !(c is Transform))
                {
                    DestroyComponent(c);
                    c.gameObject.components.Remove(c);
                }
                else if (!(obj is Transform))
                {
                    obj.destroyed = true;
                }
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            Array.ForEach(go.components.ToArray(), DestroyComponent);
            Array.ForEach(go.transform.children.ToArray(), child => DestroyGameObject(child.gameObject));
            go.destroyed = true;
            GameObject.all.Remove(go);
        }

        private static void DestroyComponent(Component c)
        {
            // Only OnDestroy is sent; Unity first sends OnDisable to enabled scripts.
            Scripts.Call(c, "OnDestroy");
            c.destroyed = true;
        }

        /// <summary>Deep copy of a GameObject hierarchy, placed under parent with the original's local pose.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (original is GameObject go)
            {
                GameObject copy = Clone(go);
                copy.transform.SetParent(parent, false);
                copy.transform.localPosition = go.transform.localPosition;
                copy.transform.localRotation = go.transform.localRotation;
                return (T)(Object)copy;
            }
            // Any Object but a GameObject is copied shallowly by itself, with no parent applied;
            // Unity copies a Component's whole GameObject and returns the copy's matching
            // component.
            Object clone = (Object)original.MemberwiseClone();
            clone.destroyed = false;
            return (T)clone;
        }

        private static GameObject Clone(GameObject original)
        {
            GameObject copy = new GameObject(original.name, false) { activeSelf = original.activeSelf };
            foreach (Component c in original.components)
            {
                Component clone = (Component)c.MemberwiseClone();
                clone.owner = copy;
                clone.OnCloned();
                copy.components.Add(clone);
                copy.transform = clone as Transform ?? copy.transform;
            }
            foreach (Transform child in original.transform.children)
            {
                Clone(child.gameObject).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> result = new List<T>();
            foreach (GameObject go in GameObject.all)
            {
                if (go.activeInHierarchy)
                {
                    if (go is T self)
                    {
                        result.Add(self);
                    }
                    result.AddRange(go.GetComponents<T>());
                }
            }
            return result.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            all.Add(this);
            if (withTransform)
            {
                transform = new Transform { owner = this };
                components.Add(transform);
            }
        }

        public Transform transform { get; internal set; }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds [RequireComponent] types first; null serialized List/array fields become empty.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponentAttribute req in type.GetCustomAttributes(typeof(RequireComponentAttribute), true))
            {
                if (GetComponent(req.requiredType) == null)
                {
                    AddComponent(req.requiredType);
                }
            }
            // No Awake or OnEnable is sent when the component is added; Unity calls them at once
            // on an active object.
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            Scripts.FillSerializedCollections(c);
            return c;
        }

        public Component GetComponent(Type type) => components.Find(c => type.IsAssignableFrom(c.GetType()));

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public T[] GetComponents<T>() => Collect<T>(false).ToArray();

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            List<T> found = Collect<T>(true);
            return found.Count > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>() => Collect<T>(true).ToArray();

        private List<T> Collect<T>(bool recurse, List<T> result = null)
        {
            result = result ?? new List<T>();
            foreach (Component c in components)
            {
                if (c is T match && !c.destroyed)
                {
                    result.Add(match);
                }
            }
            if (recurse)
            {
                transform.children.ForEach(child => child.gameObject.Collect(true, result));
            }
            return result;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;

        /// <summary>
        /// Only get is overridden, so setting name on a component stores it on the component while
        /// reading still returns the GameObject's name; Unity's setter renames the GameObject.
        /// </summary>
        public override string name
        {
            get => owner.name;
        }

        internal virtual void OnCloned()
        {
        }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        internal bool started;

        public bool enabled { get; set; } = true;

        internal override void OnCloned() => started = false;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class ScriptableObject : Object
    {
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeFieldAttribute : System.Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponentAttribute : System.Attribute
    {
        public RequireComponentAttribute(Type type) => requiredType = type;

        public Type requiredType { get; }
    }
}
