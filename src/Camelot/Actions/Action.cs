namespace Camelot.Actions
{
    using UnityEngine;
    using System;

    internal interface IOptional
    {
        Type Get();
    }

    public enum Status { Ready, Running, Succeeded, Failed }

    /// <summary>
    /// Names the types that the constructor's string arguments must refer to, in order.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    public class ArgumentsAttribute : Attribute
    {
        public Type[] Types { get; }

        public ArgumentsAttribute(params Type[] types)
        {
            Types = types;
        }
    }

    /// <summary>
    /// Marks an argument of type T that may be left out.
    /// </summary>
    public class Optional<T> : IOptional
    {
        public Type Get()
        {
            return typeof(T);
        }
    }

    /// <summary>
    /// Thrown when an action cannot be made from its arguments.
    /// </summary>
    public class ActionArgumentException : Exception
    {
        public ActionArgumentException(Action action, string message, string argument = null) : base(message)
        {
        }
    }

    /// <summary>
    /// A command of the story: made from its string arguments, started once and updated every
    /// frame until it succeeds or fails.
    /// </summary>
    public abstract class Action
    {
        public abstract string Name { get; }
        public abstract int ArgumentCount { get; }
        public string[] Arguments { get; }
        public Status Status { get; private set; }
        public string StatusMessage { get; private set; }

        /// <summary>
        /// The top action that this one runs for; Locks keeps its characters for it.
        /// </summary>
        public Action root;

        /// <summary>
        /// The types of the [Arguments] attribute on the constructor.
        /// </summary>
        protected virtual System.Collections.Generic.List<Type> ArgumentTypes
        {
            get
            {
                foreach (var constructor in GetType().GetConstructors())
                {
                    var attribute = (ArgumentsAttribute)Attribute.GetCustomAttribute(constructor, typeof(ArgumentsAttribute));
                    if (attribute != null)
                    {
                        return new System.Collections.Generic.List<Type>(attribute.Types);
                    }
                }
                return new System.Collections.Generic.List<Type>();
            }
        }

        /// <summary>
        /// Stores the arguments and checks them against ArgumentCount and ArgumentTypes.
        /// </summary>
        public Action(params string[] arguments)
        {
            Arguments = arguments;
            if (arguments.Length < ArgumentCount)
            {
                throw new ActionArgumentException(this, ErrorMessages.FailedToParse(ToString()));
            }
            var types = ArgumentTypes;
            for (int i = 0; i < types.Count; i++)
            {
                var type = types[i];
                var argument = i < arguments.Length ? arguments[i] : null;
                if (typeof(IOptional).IsAssignableFrom(type))
                {
                    if (argument == null)
                    {
                        continue;
                    }
                    type = ((IOptional)Activator.CreateInstance(type)).Get();
                }
                if (argument == null || (type != typeof(string) && Entities.Place.Find(argument)?.GetComponent(type) == null))
                {
                    throw new ActionArgumentException(this, ErrorMessages.ArgumentNull(type.Name), argument);
                }
            }
        }

        public void Start()
        {
            Status = Status.Running;
            OnStart();
        }

        public void Update()
        {
            OnUpdate();
        }

        public void Stop()
        {
            OnStop();
        }

        protected void Succeed()
        {
            Status = Status.Succeeded;
            OnSucceed();
        }

        protected void Fail(string message)
        {
            Status = Status.Failed;
            StatusMessage = message;
            OnFail();
        }

        /// <summary>
        /// Rejects the action's arguments.
        /// </summary>
        protected void Error(string message)
        {
            throw new ActionArgumentException(this, message);
        }

        protected virtual void OnStart() { }
        protected virtual void OnUpdate() { }
        protected virtual void OnStop() { }
        protected virtual void OnSucceed() { }
        protected virtual void OnFail() { }

        public override string ToString()
        {
            return Name + "(" + string.Join(", ", Arguments) + ")";
        }
    }
}
