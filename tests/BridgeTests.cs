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
}
