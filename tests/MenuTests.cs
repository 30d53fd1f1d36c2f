/*
 * Drives the main menu's two skin carousels, backgrounds first and then players, through Play's
 * click and frame steps. It checks the cost line, the dimming of locked skins, buying with cookies
 * or with specials, saving the choice in PlayerPrefs, and micro-transactions whose outcome
 * Store.Answer decides. Choosing an unlocked player leads on to the Game scene.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Upgrades;
using Xunit;

public class MenuTests
{
    [Fact]
    public void ScrollingWrapsRoundAndShowsEachCostAndDimsLockedSkins()
    {
        Play.Start();
        Assert.Equal("UNLOCKED!", Play.Text("Cost"));
        Play.Do("click Left", "frames 40");
        Assert.Equal("10 COOKIES", Play.Text("Cost"));
        Assert.Equal(0.2f, Play.Get<ChooseSkin>("Backgrounds").CurrentImage.color.r);
        Play.Do("click Left", "frames 40");
        Assert.Equal("0/3 SPECIALS", Play.Text("Cost"));
        Play.Do("click Left", "frames 40");
        // Three Left clicks come back to the unlocked start, so the list wraps round; Right then
        // steps back to the specials skin.
        Assert.Equal("UNLOCKED!", Play.Text("Cost"));
        Play.Do("click Right", "frames 40");
        Assert.Equal("0/3 SPECIALS", Play.Text("Cost"));
    }

    [Fact]
    public void ChoosingALockedSkinBuysItWhenTheWalletHoldsEnough()
    {
        Play.Start();
        Wallet.AddOrRemoveCurrency(CurrencyType.Money, 9);
        Play.Do("click Left", "frames 40", "click Choose", "frames 30");
        Assert.True(Engine.Find("Backgrounds").activeInHierarchy);
        // With 9 cookies against a cost of 10, Choose leaves the skin locked and the menu on the
        // backgrounds.
        Assert.Equal("10 COOKIES", Play.Text("Cost"));

        Wallet.AddOrRemoveCurrency(CurrencyType.Money, 1);
        Play.Do("click Choose", "frames 30");
        // The tenth cookie makes it affordable: the wallet drops from 10 to 0, the skin is saved
        // as unlocked and selected, and the menu moves on to the players.
        Assert.Equal(0f, Wallet.GetWalletContent(CurrencyType.Money));
        Assert.Equal(1, PlayerPrefs.GetInt("BACKGROUND"));
        Assert.Equal(1, PlayerPrefs.GetInt("BACKGROUND_BEACH_SKIN"));
        Assert.True(Engine.Find("Players").activeInHierarchy);

        Wallet.AddOrRemoveCurrency(CurrencyType.Special, 3, "PLAYER1");
        Play.Do("click Back", "frames 30", "click Choose", "frames 30", "click Right", "frames 40", "click Right", "frames 40", "click Choose");
        Assert.Equal(0f, Wallet.GetWalletContent(CurrencyType.Special, "PLAYER1"));
        Assert.Equal(2, PlayerPrefs.GetInt("PLAYER"));
        Play.Do("frames 2");
        // Two frames after the purchase, the Game scene is loaded.
        Assert.Equal("Game", Engine.SceneName);
    }

    [Fact]
    public void AnUnpaidMicroTransactionLeavesTheSkinLocked()
    {
        ChooseMicroTransactionSkin();
        Assert.True(Play.Logged("Billing: PLAYER_UNICORN not paid"));
        Assert.Equal("0.99$", Play.Text("Cost"));
        Assert.Equal(0, PlayerPrefs.GetInt("PLAYER_UNICORN_SKIN"));
        Assert.Equal("MainMenu", Engine.SceneName);
    }

    [Fact]
    public void APaidMicroTransactionUnlocksTheSkin()
    {
        ChooseMicroTransactionSkin(productId => productId == "PLAYER_UNICORN");
        Assert.True(Play.Get<ChooseSkin>("Players").Current.Unlocked);
        Assert.Equal(Color.white, Play.Get<ChooseSkin>("Players").CurrentImage.color);
        Assert.Equal(1, PlayerPrefs.GetInt("PLAYER_UNICORN_SKIN"));
        Play.Do("click Choose", "frames 2");
        Assert.Equal(3, PlayerPrefs.GetInt("PLAYER"));
        Assert.Equal("Game", Engine.SceneName);
    }

    private static void ChooseMicroTransactionSkin(System.Func<string, bool> billing = null)
    {
        Play.Start();
        // A null billing keeps whatever answer Play.Start left, which the unpaid test shows
        // declines PLAYER_UNICORN.
        Store.Answer = billing ?? Store.Answer;
        Play.Do("click Choose", "frames 30", "click Right", "frames 40", "click Choose", "frames 2");
    }
}
