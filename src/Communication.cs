/// <summary>
/// Base channel to the experience manager: reads and writes go through
/// ConsoleExperienceManager.Console unless overridden, and Close does nothing.
/// </summary>
internal abstract class Communication {
    public bool Exited { get; set; }
    internal Communication(string argument) { }
    internal virtual string Read() {
        return ConsoleExperienceManager.Console.Dequeue();
    }
    internal virtual void Write(string message) {
        ConsoleExperienceManager.Console.message = message;
    }
    internal virtual void Close() { }
}
