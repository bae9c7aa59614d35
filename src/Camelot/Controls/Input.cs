namespace Camelot.Controls
{
    /// <summary>
    /// Whether the player's input is taken and shown.
    /// </summary>
    public static class Input
    {
        public static bool isEnabled = true;
        public static bool isVisible = true;
    }
}
