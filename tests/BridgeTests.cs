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
        UnityPlayer.UnitySendMessage("AdVedioCallBack", "handleResult", "0,1");
        UnityPlayer.UnitySendMessage("AdVedioCallBack", "handleResult", "");
        Assert.Equal(0, rewards);

        bridge.ShowVideoAd("1");
        bridge.ShowVideoAd("1");
        Assert.Equal(1, rewards);
    }

    [Fact]
    public void CarVideoBackCountsEachVideoTowardOneCar()
    {
        GameObject car2 = new GameObject(), car3 = new GameObject(), car4 = new GameObject();
        Globals.hasCar2 = Globals.hasCar3 = Globals.hasCar4 = false;
        bridge.ShowCarVideoIcon();
        Assert.Equal("25_icon", UnityCallOnline.icon);

        for (int i = 0; i < 5; i++)
        {
            bridge.CarVideoBack(car2, car3, car4);
        }
        Assert.True(Globals.hasCar2);
        Assert.Equal(1, PlayerPrefs.GetInt("hasCar2", 0));
        Assert.False(car2.activeSelf);
        Assert.Equal(10, PlayerPrefs.GetInt("car3", 10));
        Assert.Equal("310_icon", UnityCallOnline.icon);

        bridge.CarVideoBack(car2, car3, car4);
        Assert.Equal(9, PlayerPrefs.GetInt("car3", 10));
        bridge.ShowCarVideoIcon();
        Assert.Equal("39_icon", UnityCallOnline.icon);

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
        PlayerPrefs.SetInt("last_time", now.Year * 10000 + (now.Month % 12 + 1) * 100 + now.Day);
        bridge.SetTime();
        bridge.LoginFB();
        Assert.Equal("Facebook share", UnityCallOnline.shown);

        UnityCallOnline.shown = null;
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
}
