using Xunit;

namespace Koioto.Tests;

/// <summary>
/// One test for each job the game offers, run through the game as Program starts it.
/// </summary>
public class JobTests
{
    [Fact]
    public void StartsToSongSelectAndExits()
    {
        Game.Prepare();
        using (var game = new Game())
        {
            game.UntilScene(() => Koioto.SongSelect);
        }
        var log = File.ReadAllText(Directory.GetFiles("Logs").Single());
        Assert.Contains("Koioto.Scene.SongSelect.SongSelect", log);
        Assert.EndsWith("Thank you for playing!", log.Trim());
    }
}
