namespace Camelot.Api
{
    /// <summary>
    /// The in-game console: each line written to it goes to every display attached to it.
    /// </summary>
    public static class InGameConsole
    {
        public static event Send Display;

        public static void WriteLine(string text)
        {
            Display?.Invoke(text);
        }
    }
}
