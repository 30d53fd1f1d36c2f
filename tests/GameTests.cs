/*
 * Starts the Game scene and drives it through Play's scripted steps. It checks the run: food
 * scrolling left at a steady speed, pickups counted in the run and the wallet, a caught cookie
 * reused from the pool, lives lost to missed cookies, the chaser ending the run and paying out,
 * and obstacles drawing random looks.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Upgrades;
using Xunit;

public class GameTests
{
    [Fact]
    public void ARunCatchesPickupsLosesLivesForMissedCookiesAndRecyclesThePool()
    {
        Play.Start("Game");
        Assert.Equal("3/3", Play.Text("LivesText"));
        var food = Engine.Find("Food1");
        var foodStart = food.transform.position;
        Play.Do("frames 30");
        // Thirty frames move the food left by 30 · FrameTime · 1.5079645 · 2, a fixed speed per
        // frame, checked to three decimal places.
        Assert.Equal(foodStart.x - 30 * Engine.FrameTime * 1.5079645f * 2f, food.transform.position.x, 3);

        Play.Do("hit Food1 Runner", "hit Special1 Runner");
        Assert.True(Play.Logged("Sound: cookie") && Play.Logged("Sound: special"));
        Assert.Equal(1, Play.Get<Runner>("Runner").CarriedMoney);
        // The special lands in one of the two skin pots, and only their sum is checked.
        Assert.Equal(1f, Wallet.GetWalletContent(CurrencyType.Special, "BACKGROUND1")
            + Wallet.GetWalletContent(CurrencyType.Special, "PLAYER1"));
        var effect = Engine.Find("CollectEffect(Clone)");
        Assert.True(effect.activeInHierarchy);
        Assert.False(food.activeSelf);
        Play.Do("frames 1");
        Assert.True(food.activeSelf);
        Assert.Equal(9f, food.transform.position.x);
        // The effect is not recycled with the cookie: it stays left of foodStart.x − 30 ·
        // FrameTime · 3, far from the cookie's new x = 9.
        Assert.True(effect.transform.position.x < foodStart.x - 30 * Engine.FrameTime * 3f);

        var chaserStart = Engine.Find("Chaser").transform.position.x;
        Play.Do("frames 378");
        Assert.Equal("2/3", Play.Text("LivesText"));
        Assert.Equal(2f / 3f, Play.Get<Image>("LivesFill").fillAmount, 3);
        // Integer arithmetic: 410 · 2 / 60 = 820 / 60 = 13.
        Assert.Equal(410 * 2 / 60, GameManager.Instance.Distance);
        Assert.True(Engine.Find("Chaser").transform.position.x > chaserStart);
    }

    [Fact]
    public void TheChasersTouchEndsTheRunAndPaysTheCarriedCookies()
    {
        Play.Start("Game");
        Play.Do("hit Food1 Runner", "frames 60", "hit Chaser Runner");
        Assert.False(GameManager.Instance.IsPlaying);
        Assert.Equal("1", Play.Text("GameOverCookies"));
        Assert.Equal("2 m", Play.Text("GameOverDistance"));
        Assert.Equal(1f, Wallet.GetWalletContent(CurrencyType.Money));

        var food = Engine.Find("Food2").transform.position;
        Play.Do("frames 60");
        // Sixty more frames change neither the distance nor Food2's position, so the world stays
        // still after game over.
        Assert.Equal(2, GameManager.Instance.Distance);
        Assert.Equal(food.x, Engine.Find("Food2").transform.position.x);
        Play.Do("click Shop");
        Assert.Equal("Shop", Engine.SceneName);
    }

    [Fact]
    public void ObstaclesTakeARandomSpineLookAndTheAnimalARandomAnimation()
    {
        Play.Start("Game");
        var obstacle = Engine.Find("Obstacle");
        var skeleton = obstacle.GetComponent<SkeletonGraphic>();
        // Select is lazy, so the 40 toggles and the asserts inside them run only when Assert.Equal
        // enumerates seen below.
        var seen = Enumerable.Range(0, 40).Select(a =>
        {
            obstacle.SetActive(false);
            obstacle.SetActive(true);
            var look = skeleton.skeletonDataAsset.name;
            Assert.Equal(look == "rock" ? 0.5f : 0.2f, skeleton.rectTransform.localPosition.y);
            Assert.Equal(look == "rock" ? 0f : 90f, skeleton.rectTransform.rotation.eulerAngles.z);
            Assert.Equal("animation", skeleton.AnimationState.GetCurrent(0).AnimationName);
            Assert.True(skeleton.AnimationState.GetCurrent(0).Loop);
            return look;
        }).Distinct().OrderBy(a => a);
        Assert.Equal(new[] { "log", "rock" }, seen);
        Assert.InRange(Play.Get<Animator>("Animal").GetInteger("random"), 1, 3);
    }
}
