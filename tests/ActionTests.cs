/*
 * Checks that action constructors throw ActionArgumentException with a fixed message for a wrong
 * argument count, an unknown name or a null string, and that ToString rebuilds the call. It then
 * checks that typed lines are answered as "failed" or "error", and that a second action on one
 * character runs only after the first.
 */
using Camelot.Actions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The protocol, and the checks every action makes of its arguments when it is made.
/// </summary>
public class ActionTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so the game is started again before every test.
    /// </summary>
    public ActionTests()
    {
        Game.Start();
    }

    [Fact]
    public void ArgumentsAreCheckedAgainstCountAndTypes()
    {
        Assert.Equal("Failed to parse action: CheckSeat(Bob)", Assert.Throws<ActionArgumentException>(() => new CheckSeat("Bob")).Message);
        Assert.Equal("Specified Seat does not exist", Assert.Throws<ActionArgumentException>(() => new CheckSeat("Bob", "Table")).Message);
        Assert.Equal("Specified Place, position, or entity does not exist", Assert.Throws<ActionArgumentException>(() => new Positioning("Bob", "Nowhere")).Message);
        Assert.Equal("Specified String does not exist", Assert.Throws<ActionArgumentException>(() => new EnableIcon("Take", null, "Apple")).Message);
        Assert.Equal("Positioning(Apple, Bar)", new Positioning("Apple", "Bar").ToString());
        Assert.Equal("EnableIcon(Take, Hand, Apple)", new EnableIcon("Take", "Hand", "Apple").ToString());
    }

    [Fact]
    public void EveryLineIsAnsweredAsTheProtocolSays()
    {
        Assert.Equal(new[]
        {
            "failed Clap(): Specified Character does not exist",
            "failed Clap(Nobody): Specified Character does not exist",
            "error Failed to parse action: start Nope(Bob)",
            "error Failed to parse action: Clap(Bob)",
        }, Game.Send("start Clap()", "start Clap(Nobody)", "start Nope(Bob)", "Clap(Bob)"));
    }

    [Fact]
    public void ActionsOnTheSameCharacterWaitForEachOther()
    {
        Game.Type("start Clap(Bob)", "start Dance(Bob)");
        // Frames are stepped one at a time, at most 600, until Bob's MDance shows; by then only
        // Clap has answered, so Dance waited for it.
        for (int frame = 0; frame < 600 && !Game.Saw("Bob", "MDance"); frame++)
        {
            Game.Run(1);
        }
        Assert.Equal(new[] { "succeeded Clap(Bob)" }, Game.Answers());
        Assert.Equal(new[] { "succeeded Clap(Bob)", "succeeded Dance(Bob)" }, Game.Wait(2));
    }
}
