using Camelot.Actions;
using Camelot.Entities;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The checks every action makes of its arguments when it is made.
/// </summary>
public class ActionTests
{
    [Fact]
    public void ArgumentsAreCheckedAgainstCountAndTypes()
    {
        var bob = new GameObject("Dan").AddComponent<Character>();
        var table = new GameObject("Ann Table").AddComponent<Surface>();
        Assert.Equal("Dan", new Clap("Dan").Arguments[0]);
        Assert.Equal("Failed to parse action: CheckSeat(Dan)", Assert.Throws<ActionArgumentException>(() => new CheckSeat("Dan")).Message);
        Assert.Equal("Specified Character does not exist", Assert.Throws<ActionArgumentException>(() => new Clap()).Message);
        Assert.Equal("Specified Seat does not exist", Assert.Throws<ActionArgumentException>(() => new CheckSeat("Dan", "Ann Table")).Message);
        Assert.Equal("Specified Place, position, or entity does not exist", Assert.Throws<ActionArgumentException>(() => new Positioning("Dan", "Nowhere")).Message);
        Assert.Equal("Positioning(Dan)", new Positioning("Dan").ToString());
        Assert.Equal("Specified String does not exist", Assert.Throws<ActionArgumentException>(() => new EnableIcon("Take", null, "Dan")).Message);
        Object.Destroy(bob.gameObject);
        Object.Destroy(table.gameObject);
        Frame.Run();
    }
}
