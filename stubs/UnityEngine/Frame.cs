// Stand-in for the Unity engine (not the real one): only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Stand-in only: drives the scene one frame at a time.</summary>
    public static class Frame
    {
        private static bool Runnable(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>Start, Update, animators, LateUpdate, Time.time += deltaTime, then due Destroy calls.</summary>
        public static void Run()
        {
            Behaviour[] snapshot = GameObject.all.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<Behaviour>()).ToArray();
            foreach (Behaviour b in snapshot)
            {
                // Start is the only first-frame message: Run sends no Awake, OnEnable or
                // FixedUpdate, which Unity also sends.
                if (!b.started && Runnable(b))
                {
                    b.started = true;
                    Scripts.Call(b, "Start");
                }
            }
            ForEachStarted(snapshot, b => Scripts.Call(b, "Update"));
            ForEachStarted(snapshot, b => (b as Animator)?.Step());
            ForEachStarted(snapshot, b => Scripts.Call(b, "LateUpdate"));
            Time.time += Time.deltaTime;
            Object.ProcessDestroys();
        }

        private static void ForEachStarted(Behaviour[] snapshot, Action<Behaviour> action)
        {
            foreach (Behaviour b in snapshot)
            {
                if (b.started && Runnable(b))
                {
                    action(b);
                }
            }
        }
    }

    internal static class Scripts
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        public static void Call(object target, string name, params object[] args)
        {
            Type type = target.GetType();
            if (!cache.TryGetValue((type, name), out MethodInfo method))
            {
                Type[] parameters = args.Select(a => a.GetType()).ToArray();
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(name, Declared, null, parameters, null);
                }
                cache[(type, name)] = method;
            }
            try
            {
                method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        public static void Report(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);

        public static void FillSerializedCollections(Component c)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    Type ft = f.FieldType;
                    bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeFieldAttribute))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute));
                    if (!serialized || f.GetValue(c) != null)
                    {
                        continue;
                    }
                    if (ft.IsArray)
                    {
                        f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        f.SetValue(c, Activator.CreateInstance(ft));
                    }
                }
            }
        }
    }
}
