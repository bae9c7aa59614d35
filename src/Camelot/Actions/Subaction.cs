namespace Camelot.Actions
{
    /// <summary>
    /// An action that is a step of a larger one.
    /// </summary>
    public abstract class Subaction : Action
    {
        public Subaction(params string[] arguments) : base(arguments)
        {
        }
    }
}
