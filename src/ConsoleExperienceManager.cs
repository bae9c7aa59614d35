using System.Collections.Generic;
using Camelot.Api;

/// <summary>
/// The in-game console as a channel of commands: typed lines wait here for Communication.Read, and
/// answers show on the console.
/// </summary>
public class ConsoleExperienceManager
{
    public static ConsoleExperienceManager Console { get; } = new ConsoleExperienceManager();

    private readonly Queue<string> typed = new Queue<string>();
    /// <summary>
    /// Shows a line on the console.
    /// </summary>
    public string message
    {
        set { InGameConsole.WriteLine(value); }
    }

    /// <summary>
    /// Takes a line typed into the console.
    /// </summary>
    public void Enqueue(string line)
    {
        typed.Enqueue(line);
    }

    /// <summary>
    /// The next typed line, or null.
    /// </summary>
    public string Dequeue()
    {
        return typed.Count > 0 ? typed.Dequeue() : null;
    }
}
