/*
 * Plays the README session in the example process and checks its printed lines. A second process
 * then shows that the cookie earned in the first run is still in the wallet.
 */
using Xunit;

public class SessionTests
{
    [Fact]
    public void READMEsSessionGoesFromTheMenuThroughARunToTheShopAndTheWalletSurvivesARestart()
    {
        // Clearing PlayerPrefs first makes the example start with an empty wallet, so
        // GameOverCookies and the later Cookies: 1 come from this run alone.
        Play.Start();
        var output = Play.Example("frames 1", "click Choose", "frames 30", "click Choose", "frames 2",
            "hit Food1 Runner", "frames 400", "hit Chaser Runner", "click Shop", "frames 1", "click Kennel", "click Upgrade");

        Assert.Contains("Scene Game loaded", output);
        Assert.Contains("LivesText: 2/3", output);
        Assert.Contains("GameOverCookies: 1", output);
        Assert.Contains("GameOverDistance: 13 m", output);
        Assert.Contains("Scene Shop loaded", output);
        Assert.Contains("Sound: refused", output);
        Assert.Contains("Cookies: 1", Play.Example("frames 1", "show"));
    }
}
