/*
 * Checks the game's platform helpers against the stubs: Wallet's saving in PlayerPrefs, an
 * achievement stored and reported once, and DeviceManager's reading of the fixed screen and
 * camera. It also covers scene loading, the store, games-platform, Android and network calls,
 * Functions' tweens and waits, and two formatting helpers. Most tests call Play.Start and let the
 * engine run coroutines with "frames n". The network check instead steps its routines at once with
 * Run, and Then wraps a routine so the test can see when it finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using Achievements;
using AndroidDeviceManager;
using UnityEngine;
using UnityEngine.UI;
using Upgrades;
using Xunit;

public class PlatformTests
{
    [Fact]
    public void WalletAddsRemovesSavesAndLoadsCookiesAndSpecials()
    {
        Play.Start();
        Wallet.AddOrRemoveCurrency(CurrencyType.Money, 5);
        Wallet.AddOrRemoveCurrency(CurrencyType.Money, -2);
        Wallet.AddOrRemoveCurrency(CurrencyType.Special, 2, "PLAYER1");
        // 5 − 2 leaves 3 cookies, and both amounts reach PlayerPrefs without any reload.
        Assert.Equal(3, PlayerPrefs.GetInt("MONEY_COUNT"));
        Assert.Equal(2, PlayerPrefs.GetInt("SPECIALS_COUNT_PLAYER1"));

        Wallet.LoadWallet();
        Assert.Equal(3f, Wallet.GetWalletContent(CurrencyType.Money));
        Assert.Equal(2f, Wallet.GetWalletContent(CurrencyType.Special, "PLAYER1"));
        Assert.Equal(0f, Wallet.GetWalletContent(CurrencyType.Special, "BACKGROUND1"));
        // Loading restores the saved totals but leaves the run's amounts at zero, and a pot never
        // written reads 0.
        Assert.Equal(0f, Wallet.GetWalletRunContent(CurrencyType.Money));
        Assert.Equal(0f, Wallet.GetWalletRunContent(CurrencyType.Special, "PLAYER1"));
    }

    [Fact]
    public void AnAchievementIsStoredAndReportedOnce()
    {
        Play.Start();
        AchievementsContainer.SetContainer();
        Assert.False(AchievementsContainer.IsAchievementUnlocked("Babysteps"));

        var babysteps = new AchievementInfo("Babysteps", "Run 10 meters In Total", "METERS_ONE_10", "YOUR_ACHIEVEMENT_ID_11");
        babysteps.UnlockAchievement();
        babysteps.UnlockAchievement();

        Assert.True(AchievementsContainer.IsAchievementUnlocked("Babysteps"));
        // The second unlock reports nothing, so exactly one log line carries the platform id.
        Assert.Single(Engine.Log, a => a.Contains("YOUR_ACHIEVEMENT_ID_11"));
        // The stub's Save writes key, type and value separated by tabs, so finding this line in
        // the file shows the unlock saved its counter as 1.
        Assert.Contains("METERS_ONE_10\tint\t1", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt")));
    }

    [Fact]
    public void TheStartReadsTheScreenAndCamera()
    {
        Play.Start();
        Assert.Equal(1920f, DeviceManager.ScreenDimensions.x);
        Assert.Equal(1080f, DeviceManager.ScreenDimensions.y);
        Assert.Equal(16f / 9f, DeviceManager.ScreenAspectRatio.WidthToHeight, 4);
        // Camera width is orthographicSize · aspect · 2 = 5 · 16/9 · 2 ≈ 17.78, and height is 5 ·
        // 2 = 10.
        Assert.Equal(5f * 16f / 9f * 2f, DeviceManager.CameraSize.x, 4);
        Assert.Equal(10f, DeviceManager.CameraSize.y);
    }

    [Fact]
    public void ScenesLoadByNameAndAsyncLoadingFillsItsImage()
    {
        Play.Start();
        Functions.LoadShop();
        Assert.Equal("Shop", Engine.SceneName);
        Functions.LoadGame();
        Assert.Equal("Game", Engine.SceneName);
        Functions.LoadMenu();
        Assert.Equal("MainMenu", Engine.SceneName);

        var image = new GameObject("Loading").AddComponent<Image>();
        image.type = Image.Type.Filled;
        image.fillAmount = 0f;
        image.StartCoroutine(Functions.LoadSceneAsync("Shop", image));
        // The routine has already run up to its first yield inside StartCoroutine. The fill shows
        // the 0.9 progress the async load reports until the load finishes at the end of the next
        // frame.
        Assert.Equal(0.9f, image.fillAmount);
        Assert.Equal("MainMenu", Engine.SceneName);
        Play.Do("frames 1");
        Assert.Equal("Shop", Engine.SceneName);
    }

    [Fact]
    public void PlatformCallsReachTheStandIns()
    {
        Play.Start();
        Functions.PostScoreToLeaderboard(120, "BOARD");
        Functions.RateApp();
        Assert.True(Play.Logged("Games platform: score 120 to leaderboard BOARD (no platform here)"));
        Assert.True(Play.Logged("Open URL: market://details?id=com.example.game (no store app here)"));

        Assert.False(Functions.IsAppInstalled("com.other.app"));
        // getLaunchIntentForPackage answers only for ids in this static set, which is cleared
        // again so other tests see no other apps.
        AndroidJavaObject.InstalledPackages.Add("com.other.app");
        Assert.True(Functions.IsAppInstalled("com.other.app"));
        AndroidJavaObject.InstalledPackages.Clear();

        // The request goes through a proxy on this machine, and nowhere beyond it.
        var proxy = new TcpListener(IPAddress.Loopback, 0);
        proxy.Start();
        // Port 0 lets the OS pick a free port, read back from LocalEndpoint; pointing the static
        // DefaultProxy there sends the check's GET to this listener.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port);
        var answer = Task.Run(() =>
        {
            using (var client = proxy.AcceptTcpClient())
            using (var stream = client.GetStream())
            {
                var request = new StreamReader(stream);
                // Reads the request headers up to the blank line that ends them, then answers 200
                // with an empty body and closes.
                while (request.ReadLine() != string.Empty) { }
                var response = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                stream.Write(response, 0, response.Length);
            }
        });
        var online = new List<bool>();
        Run(Functions.CheckInternetConnection(online.Add));
        // Waiting for the reply before Stop keeps the second check from reaching a live listener;
        // with the port closed, its GET fails and reports false.
        answer.Wait();
        proxy.Stop();
        Run(Functions.CheckInternetConnection(online.Add));
        Assert.Equal(new[] { true, false }, online);
    }

    [Fact]
    public void TweensRunOverTimeAndEndAtTheirEndValues()
    {
        Play.Start();
        var host = new GameObject("Tweens").AddComponent<Image>();
        host.type = Image.Type.Filled;
        var rect = host.rectTransform;
        var other = new GameObject("Other").AddComponent<Image>();
        var mover = new GameObject("Mover").transform;
        var group = host.gameObject.AddComponent<CanvasGroup>();
        var realtimeGroup = other.gameObject.AddComponent<CanvasGroup>();
        var grid = host.gameObject.AddComponent<GridLayoutGroup>();
        grid.padding = new RectOffset(0, 0, 0, 0);

        host.StartCoroutine(Functions.FillImage(host, 0.5f));
        host.StartCoroutine(Functions.RescaleObject(rect, Vector3.one, Vector3.one * 2f, 0.5f));
        host.StartCoroutine(Functions.MoveObject(mover, Vector3.zero, new Vector3(4f, 0f), new Vector3(0f, 1f), 0.5f));
        host.StartCoroutine(Functions.MoveUIObject(rect, new Vector2(0f, 0f), new Vector2(10f, 20f), 0.5f));
        host.StartCoroutine(Functions.ResizeUIObject(rect, new Vector2(0f, 0f), new Vector2(30f, 40f), 0.5f));
        host.StartCoroutine(Functions.ChangeUIImageAlpha(host, 1f, 0.25f, 0.5f));
        host.StartCoroutine(Functions.ChangeUIImageColor(other, Color.white, new Color(1f, 0f, 0f), 0.5f));
        host.StartCoroutine(Functions.ChangeGridPadding(grid, new RectOffset(4, 4, 8, 8), 0.5f));
        host.StartCoroutine(Functions.EnableCanvasGroup(group, 0.5f, true));
        host.StartCoroutine(Functions.EnableCanvasGroupRealTime(realtimeGroup, 0.5f, true));

        // Fifteen frames fall mid-way through the 0.5 s tweens: the fill is near half, the moved
        // object's path has bent up to 90–100 in y, and the group fading in still takes no clicks.
        Play.Do("frames 15");
        Assert.InRange(host.fillAmount, 0.4f, 0.6f);
        Assert.InRange(mover.position.y, 90f, 100f);
        Assert.False(group.interactable);

        Play.Do("frames 20");
        // After 35 frames every tween sits exactly at its end value, and the bend in y is back to
        // 0 at the end.
        Assert.Equal(1f, host.fillAmount);
        Assert.Equal(2f, rect.localScale.x);
        Assert.Equal(4f, mover.position.x);
        Assert.Equal(0f, mover.position.y, 3);
        Assert.Equal(20f, rect.anchoredPosition.y);
        Assert.Equal(40f, rect.sizeDelta.y);
        Assert.Equal(0.25f, host.color.a);
        Assert.Equal(0f, other.color.g);
        Assert.Equal(8, grid.padding.bottom);
        Assert.True(group.interactable && group.blocksRaycasts && group.alpha == 1f);
        Assert.Equal(1f, realtimeGroup.alpha);

        // A zero duration applies at once, inside StartCoroutine, with no frame needed.
        host.StartCoroutine(Functions.EnableCanvasGroup(group, 0f, false));
        Assert.False(group.interactable);
        Assert.Equal(0f, group.alpha);

        // Shown at once after a timed hide, both groups take clicks again.
        host.StartCoroutine(Functions.EnableCanvasGroup(group, 0.5f, false));
        host.StartCoroutine(Functions.EnableCanvasGroupRealTime(realtimeGroup, 0.5f, false));
        Play.Do("frames 35");
        host.StartCoroutine(Functions.EnableCanvasGroup(group, 0f, true));
        host.StartCoroutine(Functions.EnableCanvasGroupRealTime(realtimeGroup, 0f, true));
        Assert.True(group.blocksRaycasts && group.alpha == 1f);
        Assert.True(realtimeGroup.blocksRaycasts && realtimeGroup.alpha == 1f);
    }

    [Fact]
    public void WaitsLastAsLongAsTheAnimationOrTheDelay()
    {
        Play.Start();
        var host = new GameObject("Waits").AddComponent<Image>();
        var animator = host.gameObject.AddComponent<Animator>();
        animator.CurrentStateLength = 0.5f;
        var done = new List<string>();
        // Each animation wait first sets its trigger or bool, as the assert below shows, then
        // lasts the 0.5 s state length; the realtime delay lasts 0.5 s too.
        host.StartCoroutine(Then(Functions.WaitForTriggeredAnimationComplete(animator, "open"), () => done.Add("trigger")));
        host.StartCoroutine(Then(Functions.WaitForBooleanAnimationComplete(animator, "walk", true), () => done.Add("bool")));
        host.StartCoroutine(Then(Functions.RealtimeWaitForTriggeredAnimationComplete(animator, "close"), () => done.Add("realtime trigger")));
        host.StartCoroutine(Then(Functions.RealtimeWaitForBooleanAnimationComplete(animator, "run", false), () => done.Add("realtime bool")));
        host.StartCoroutine(Then(Functions.WaitForRealTime(0.5f), () => done.Add("delay")));

        Assert.True(animator.GetBool("open") && animator.GetBool("walk") && animator.GetBool("close") && !animator.GetBool("run"));
        Play.Do("frames 28");
        Assert.Empty(done);
        // All five finish between frame 29 and frame 33.
        Play.Do("frames 5");
        Assert.Equal(5, done.Count);
    }

    [Fact]
    public void TimerAndRoundIntToTen()
    {
        // 125.5 s is 2 min 5 s with the fraction dropped; RoundIntToTen goes up to the next
        // multiple of ten but leaves a number already on one.
        Assert.Equal("02:05", Functions.Timer(125.5f));
        Assert.Equal("00:59", Functions.Timer(59f));
        Assert.Equal(50, Functions.RoundIntToTen(41));
        Assert.Equal(40, Functions.RoundIntToTen(40));
    }

    /// <summary>
    /// Steps a routine to its end with no frames passing, ignoring whatever it yields.
    /// </summary>
    private static void Run(IEnumerator routine)
    {
        while (routine.MoveNext()) { }
    }

    /// <summary>
    /// Passes each value the routine yields up unchanged, then calls after once the routine has
    /// ended.
    /// </summary>
    private static IEnumerator Then(IEnumerator routine, Action after)
    {
        while (routine.MoveNext()) yield return routine.Current;
        after();
    }
}
