/// <summary>
/// The in-game console's channel: the base Read and Write serve it.
/// </summary>
class ConsoleCommunication : Communication {
    internal ConsoleCommunication () : base ("") { }
}
