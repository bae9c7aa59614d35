using UnityEngine;

namespace Camelot.UI
{
    /// <summary>
    /// Shows the player what went wrong.
    /// </summary>
    public static class ErrorManager
    {
        public static void Error(string text)
        {
            Debug.LogError(text);
        }
    }
}
