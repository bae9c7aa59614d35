namespace Camelot.Entities
{
    /// <summary>
    /// Something that a story line can name as a place to be: a place, a position or an entity.
    /// </summary>
    public interface IPosition
    {
    }
}
