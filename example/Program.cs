// Plays the host's part: the game calls the bridge as its scenes would, and UnityHost runs the frames.
using UnityEngine;

Evledex4Unity bridge = Evledex4Unity.Instance;

// A rewarded video: the reward runs when the native side answers that it was watched.
int coins = 0;
bridge.RandomReward();
AdVedioCallBack.Instance.SetCallback(() => coins = bridge.RewardVideo(100));
bridge.ShowVideoAd("1");
Debug.Log("+++ example: video reward, coins: " + coins);

// A purchase: the pay stand-in answers unpaid, so nothing is granted.
bool granted = false;
AdPayCallback.Instance.SetCallback(payId => granted = true);
bridge.Pay(3, "100 coins");
Debug.Log("+++ example: purchase granted: " + granted);

// A delayed interstitial, then one five seconds after a pause.
AdVedioCallBack.Instance.DoDelay("2");
bridge.SetPause();
float seconds = 0;
while (AdVedioCallBack.pause)
{
    UnityHost.RunFrame(0.1f);
    seconds += 0.1f;
}
Debug.Log("+++ example: both interstitials shown after " + seconds.ToString("0.0") + " s of frames");
