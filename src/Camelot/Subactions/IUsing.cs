namespace Camelot.Subactions
{
    /// <summary>
    /// An action that holds Locks on the objects it uses.
    /// </summary>
    public interface IUsing
    {
    }
}
