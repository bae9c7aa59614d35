namespace Camelot
{
    /// <summary>
    /// How far the game has come in loading; 6 once the experience manager has spoken.
    /// </summary>
    public static class LoadingManager
    {
        public static int stage;
    }
}
