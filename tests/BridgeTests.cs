using System;
using System.Collections.Generic;
using System.IO;
using com.sdkcallsep;
using com.unity3d.player;
using paycom.paysepnew;
using UnityEngine;
using Xunit;

// One class, so the tests, which share the engine's static state, run one at a time.
public class BridgeTests
{
    private readonly Evledex4Unity bridge = Evledex4Unity.Instance;

    /// <summary>
    /// xUnit builds a new instance for each test, so this constructor resets the shared static
    /// state before every test. gameReward is set to 1 because several tests expect the results for
    /// 1.
    /// </summary>
    public BridgeTests()
    {
        PlayerPrefs.DeleteAll();
        UnityCallOnline.shown = null;
        Evledex4Unity.gameReward = 1;
    }

    [Fact]
    public void ShowVideoAdRunsTheRewardOnce()
    {
        int rewards = 0;
        AdVedioCallBack.Instance.SetCallback(() => rewards++);
        // An unwatched answer ("0,1") and an empty message come before any show, and neither may
        // run the reward.
        UnityPlayer.UnitySendMessage("AdVedioCallBack", "handleResult", "0,1");
        UnityPlayer.UnitySendMessage("AdVedioCallBack", "handleResult", "");
        Assert.Equal(0, rewards);

        bridge.ShowVideoAd("1");
        // Two watched videos still count one reward, so a set callback is expected to fire at most
        // once.
        bridge.ShowVideoAd("1");
        Assert.Equal(1, rewards);
    }

    [Fact]
    public void CarVideoBackCountsEachVideoTowardOneCar()
    {
        GameObject car2 = new GameObject(), car3 = new GameObject(), car4 = new GameObject();
        Globals.hasCar2 = Globals.hasCar3 = Globals.hasCar4 = false;
        bridge.ShowCarVideoIcon();
        // Icon names join the car number and the videos still needed: car 3 starts at 10
        // ("310_icon") and drops to 9 ("39_icon").
        Assert.Equal("25_icon", UnityCallOnline.icon);

        for (int i = 0; i < 5; i++)
        {
            bridge.CarVideoBack(car2, car3, car4);
        }
        Assert.True(Globals.hasCar2);
        Assert.Equal(1, PlayerPrefs.GetInt("hasCar2", 0));
        Assert.False(car2.activeSelf);
        // car3 still reads its default of 10, so the five videos counted only toward car 2.
        Assert.Equal(10, PlayerPrefs.GetInt("car3", 10));
        Assert.Equal("310_icon", UnityCallOnline.icon);

        bridge.CarVideoBack(car2, car3, car4);
        Assert.Equal(9, PlayerPrefs.GetInt("car3", 10));
        bridge.ShowCarVideoIcon();
        Assert.Equal("39_icon", UnityCallOnline.icon);

        // One video left, so the next call finishes car 3 and moves the icon on to car 4 with 15
        // needed.
        PlayerPrefs.SetInt("car3", 1);
        bridge.CarVideoBack(car2, car3, car4);
        Assert.True(Globals.hasCar3);
        Assert.Equal(15, PlayerPrefs.GetInt("car4", 15));
        Assert.Equal("415_icon", UnityCallOnline.icon);
    }

    [Fact]
    public void LoginFBSharesOnceADate()
    {
        DateTime now = DateTime.Now;
        // Stores a date a month ahead (month 12 wraps to 1), encoded as year*10000+month*100+day,
        // so the stored day differs from today and a share is expected.
        PlayerPrefs.SetInt("last_time", now.Year * 10000 + (now.Month % 12 + 1) * 100 + now.Day);
        bridge.SetTime();
        bridge.LoginFB();
        Assert.Equal("Facebook share", UnityCallOnline.shown);

        UnityCallOnline.shown = null;
        // With today's date stored, the fresh bridge below is expected to show no share.
        PlayerPrefs.SetInt("last_time", now.Year * 10000 + now.Month * 100 + now.Day);
        Evledex4Unity fresh = new Evledex4Unity();
        fresh.SetTime();
        fresh.LoginFB();
        Assert.Null(UnityCallOnline.shown);
    }

    [Fact]
    public void CloseBannerReachesTheAdSdk()
    {
        bridge.CloseBanner();
        Assert.Equal("banner closed", UnityCallOnline.shown);
    }

    [Fact]
    public void PayRunsTheCallbackOnlyWhenPaid()
    {
        List<int> paid = new List<int>();
        AdPayCallback.Instance.SetCallback(paid.Add);
        bridge.Pay(3);
        bridge.Pay(4, "coins");
        Assert.Empty(paid);

        PayCallOnline.AnswerPaidOnce();
        // The paid charge 5 uses up the callback, so it is set again before charge 6. The later
        // "1,7" then finds no callback, leaving exactly 5 and 6.
        bridge.Pay(5);
        AdPayCallback.Instance.SetCallback(paid.Add);
        PayCallOnline.AnswerPaidOnce();
        bridge.Pay(6, "coins");
        UnityPlayer.UnitySendMessage("PayCallback", "handleResult", "1,7");
        Assert.Equal(new[] { 5, 6 }, paid);
    }

    [Fact]
    public void ShowFullScreenAdReachesTheAdSdk()
    {
        bridge.ShowFullScreenAd("7");
        Assert.Equal("full screen ad 7", UnityCallOnline.shown);
    }

    [Fact]
    public void ExitGameAsksToExit()
    {
        bridge.ExitGame();
        Assert.Equal("Are you sure to exit game?", UnityCallOnline.shown);
    }

    [Fact]
    public void ShowVideoRewardDlgToastsTheCoins()
    {
        bridge.ShowVideoRewardDlg(100);
        Assert.Equal("Congratulations! Get a reward, Coin: 100", UnityCallOnline.shown);
    }

    [Fact]
    public void DoDelayShowsTheAdAfterTheDelayUnlessAdFree()
    {
        AdVedioCallBack.Instance.DoDelay("8");
        // After 0.2 s the ad is still waiting; by 0.4 s it has shown.
        UnityHost.RunFrame(0.2f);
        Assert.Null(UnityCallOnline.shown);
        UnityHost.RunFrame(0.2f);
        Assert.Equal("full screen ad 8", UnityCallOnline.shown);

        UnityCallOnline.shown = null;
        // With AdFree set to 1, a full second of frames shows nothing.
        PlayerPrefs.SetInt("AdFree", 1);
        AdVedioCallBack.Instance.DoDelay("9");
        UnityHost.RunFrame(1f);
        Assert.Null(UnityCallOnline.shown);
    }

    [Fact]
    public void SetPauseShowsAdElevenOnceAfterFiveSeconds()
    {
        bridge.SetPause();
        // At 4.9 s nothing has shown; at 5.1 s ad 11 has, and six more seconds show nothing more.
        UnityHost.RunFrame(4.9f);
        Assert.Null(UnityCallOnline.shown);
        UnityHost.RunFrame(0.2f);
        Assert.Equal("full screen ad 11", UnityCallOnline.shown);

        UnityCallOnline.shown = null;
        UnityHost.RunFrame(6f);
        Assert.Null(UnityCallOnline.shown);
    }

    [Fact]
    public void ShowVideoIconPicksTheIcon()
    {
        // gameReward 2 and 3 pick their own icons, and 1 picks the five icon.
        foreach ((int reward, string icon) in new[] { (2, "two_icon"), (3, "three_icon"), (1, "five_icon") })
        {
            Evledex4Unity.gameReward = reward;
            bridge.ShowVideoIcon("end_icon");
            Assert.Equal(icon, UnityCallOnline.icon);
        }
        for (int unlock = 3; unlock >= 1; unlock--)
        {
            PlayerPrefs.SetInt("unlock", unlock);
            bridge.ShowVideoIcon("unlock_icon");
            Assert.Equal("unlock" + unlock + "_icon", UnityCallOnline.icon);
        }
        // The icon is hidden first, so a null icon after unlock 0 means nothing new was shown.
        bridge.HiddenVideoIcon();
        Assert.Null(UnityCallOnline.icon);
        PlayerPrefs.SetInt("unlock", 0);
        bridge.ShowVideoIcon("unlock_icon");
        Assert.Null(UnityCallOnline.icon);

        bridge.ShowVideoIcon("level_icon");
        Assert.Equal("level_icon", UnityCallOnline.icon);
        bridge.ShowVideoIcon();
        Assert.Equal("doublereward_icon", UnityCallOnline.icon);
    }

    [Fact]
    public void VideoConditionOnlyOnATouchBeginningOnTheIcon()
    {
        bridge.ShowVideoIcon("level_icon");
        AdVedioCallBack.type = AdVedioCallBack.Video.Level;
        Assert.False(bridge.VideoCondition(false));
        UnityHost.PutTouch(TouchPhase.Began, 10, 20);
        Assert.True(bridge.VideoCondition(false));
        // The same began touch fails when true is passed, and it stops counting once a frame has
        // ended it.
        Assert.False(bridge.VideoCondition(true));
        UnityHost.RunFrame(0.1f);
        Assert.False(bridge.VideoCondition(false));

        UnityHost.PutTouch(TouchPhase.Moved, 10, 20);
        Assert.False(bridge.VideoCondition(false));
        bridge.HiddenVideoIcon();
        UnityHost.PutTouch(TouchPhase.Began, 10, 20);
        Assert.False(bridge.VideoCondition(false));
        // Ends the leftover touch, which is static, so later tests do not see it.
        UnityHost.RunFrame(0.1f);
    }

    [Fact]
    public void RewardVideoMultipliesByTheRandomReward()
    {
        for (int i = 0; i < 50; i++)
        {
            bridge.RandomReward();
            // Over 50 draws RandomReward only ever gives 2 or 5.
            Assert.Contains(Evledex4Unity.gameReward, new[] { 2, 5 });
        }
        // A reward of 1 pays like 5: 100 coins become 500.
        foreach ((int reward, int coins) in new[] { (2, 200), (3, 300), (1, 500) })
        {
            Evledex4Unity.gameReward = reward;
            Assert.Equal(coins, bridge.RewardVideo(100));
        }
    }

    [Fact]
    public void OnBtnClickAndSetWord1FilterByName()
    {
        Assert.False(bridge.OnBtnClick(new GameObject { name = "Hello" }));
        Assert.True(bridge.OnBtnClick(new GameObject { name = "Play" }));
        Assert.True(Evledex4Unity.SetWord1("One Time Offer"));
        Assert.False(Evledex4Unity.SetWord1("Offer"));
    }

    [Fact]
    public void PrintChildLogsEachChild()
    {
        GameObject parent = new GameObject();
        new GameObject { name = "wheel" }.transform.SetParent(parent.transform);
        new GameObject { name = "door" }.transform.SetParent(parent.transform);
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // Debug.Log writes to Console, so the log is caught here, and the finally restores the
        // real output even if the call throws.
        Console.SetOut(log);
        try
        {
            bridge.PrintChild(parent.transform);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal("+++ Child:wheel" + Environment.NewLine + "+++ Child:door" + Environment.NewLine, log.ToString());
    }
}
