/*
 * Checks the shop's Kennel upgrade end to end. A purchase takes cookies from the Wallet, raises
 * the level, cost and value shown in the window, and stores the value that the next Game run reads
 * as its life count. Refused purchases leave the wallet and level as they were. The cookie counter
 * follows the wallet once a frame runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Upgrades;
using Xunit;

public class ShopTests
{
    [Fact]
    public void BuyingRaisesLevelCostAndAbilityAndTheNextRunReadsIt()
    {
        Play.Start("Shop");
        // With 28 upgrades already counted, the three purchases below become the 29th, 30th and
        // 31st.
        PlayerPrefs.SetInt("UPGRADES_TOTAL", 28);
        Wallet.AddOrRemoveCurrency(CurrencyType.Money, 50);
        Play.Do("click Kennel");
        Assert.Equal("Current level: 1", Play.Text("WindowLevel"));
        Assert.Equal("Next value: 4.00", Play.Text("WindowNextValue"));

        Play.Do("click Upgrade", "click Upgrade", "click Upgrade");

        // 50 - 5 = 45 cookies were spent across the three purchases.
        Assert.Equal(5f, Wallet.GetWalletContent(CurrencyType.Money));
        Assert.Equal("Lvl. 4", Play.Text("KennelLevel"));
        Assert.Equal("Current level: 4", Play.Text("WindowLevel"));
        Assert.Equal("6.00", Play.Text("WindowValue"));
        Assert.Equal("25", Play.Text("WindowCost"));
        Assert.Equal("Kennel/building_1", Play.Get<Image>("Kennel").sprite.name);
        // The level 4 value of 6.00 is stored under Scenes.LifeCountPrefs, which is why the Game
        // scene shows 6/6 lives further down.
        Assert.Equal(6f, PlayerPrefs.GetFloat(Scenes.LifeCountPrefs));
        Assert.Contains(Engine.Log, a => a.StartsWith("Sound: buy"));
        // The 30th upgrade unlocks the registered achievement, stored and reported once; the 31st adds nothing.
        Assert.Equal(1, PlayerPrefs.GetInt("UPGRADES_30"));
        Assert.Single(Engine.Log, a => a.Contains("achievement YOUR_ACHIEVEMENT_ID_08"));

        Play.Do("click Menu", "scene Game", "frames 1");
        Assert.Equal("6/6", Play.Text("LivesText"));

        // A restart of the program reads the level back from the PlayerPrefs file.
        Assert.Contains("KennelLevel: Lvl. 4", Play.Example("scene Shop", "frames 1"));
    }

    [Fact]
    public void TooFewCookiesOrTheTopLevelBuyNothing()
    {
        Play.Start("Shop");
        // Nine cookies are one short of the level 1 cost of 10, so the purchase is refused and
        // nothing changes.
        Wallet.AddOrRemoveCurrency(CurrencyType.Money, 9);
        Play.Do("click Kennel", "click Upgrade");
        Assert.True(Play.Logged("Sound: refused"));
        Assert.Equal("Lvl. 1", Play.Text("KennelLevel"));
        Assert.Equal("10", Play.Text("WindowCost"));
        Assert.Equal(9f, Wallet.GetWalletContent(CurrencyType.Money));

        // Setting level 25 and reloading Shop puts the Kennel at the top level, so even 1009
        // cookies buy nothing.
        PlayerPrefs.SetInt("Kennel.LEVEL", 25);
        Play.Do("scene Shop", "frames 1", "click Kennel");
        Wallet.AddOrRemoveCurrency(CurrencyType.Money, 1000);
        Play.Do("click Upgrade");
        Assert.Equal("Lvl. 25", Play.Text("KennelLevel"));
        Assert.Equal(1009f, Wallet.GetWalletContent(CurrencyType.Money));
    }

    [Fact]
    public void CounterShowsTheWalletsCookiesEachFrame()
    {
        Play.Start("Shop");
        Assert.Equal("0", Play.Text("Cookies"));
        Wallet.AddOrRemoveCurrency(CurrencyType.Money, 7);
        // The counter is read after a frame runs, which picks up the 7 cookies just added.
        Play.Do("frames 1");
        Assert.Equal("7", Play.Text("Cookies"));
    }
}
