/*
 * Keeps a persistent scene object that turns a successful video-ad result into one call of a
 * registered callback, and that schedules full-screen ads. DoDelay shows an ad after a short wait
 * unless the AdFree preference is 1. Update shows one after Evledex4Unity.SetPause has raised the
 * static pause flag and five real seconds have passed. The static type field tells
 * Evledex4Unity.VideoCondition which kind of video the icon currently stands for.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdVedioCallBack : MonoBehaviour
{

    private System.Action callback;
	private float adTime = 0.3f;
    //静态实例  
    private static AdVedioCallBack mInstance;
	
	public static bool pause = false;
	public static float pauseTime = 0;

    //true: eggpanel    false:fivecoinpanel
	public static bool pauseBug = true;
    
    public static AdVedioCallBack.Video type = AdVedioCallBack.Video.Car;

	public enum Video
	{
		Car,Level
	}

    public static AdVedioCallBack Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new AdVedioCallBack();
            }
            return mInstance;
        }
    }

    void Awake()
    {
        Debug.Log("+++AdVedioCallBack Awake: ");
        mInstance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    // 中间回调函数  
    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            string[] strlist = result.Split(',');
            if (strlist[0].Equals("1"))
            {
                Debug.Log("+++AdVedioCallBack str : " + strlist[0]);
                if (callback != null)
                {
                    Debug.Log("+++ callback is not null");
                    // The callback is cleared after one call, so a repeated success result does
                    // nothing until SetCallback registers again.
                    callback();
                    callback = null;
                }
            }
        }
    }

   
    //用于注册回调  
    public void SetCallback(System.Action action)
    {
        this.callback = action;
    }

    public void DoDelay(string type)
    {
        if (PlayerPrefs.GetInt("AdFree", 0) != 1)
        {
            Debug.Log("+++ DoDelay");
            StartCoroutine(AdDelay(type));
        }      
    }

    IEnumerator AdDelay(string type)
    {
        Debug.Log("+++ ad delay 0.3s");
        // WaitForSeconds uses scaled time, so the 0.3 second adTime wait stretches or stalls with
        // Time.timeScale.
        yield return new WaitForSeconds(adTime);
        Evledex4Unity.Instance.ShowFullScreenAd(type);
        
    }

    // Update is called once per frame  
    void Update()
    {
		// realtimeSinceStartup ignores timeScale, so the five seconds pass even while the game is
		// paused; clearing pause afterwards makes the ad show only once.
		if(pause && Time.realtimeSinceStartup-pauseTime >= 5.0)
		{
			Evledex4Unity.Instance.ShowFullScreenAd("11");
			pause = false;
		}
    }
}
