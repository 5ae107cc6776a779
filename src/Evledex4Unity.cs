/*
 * Wraps the Android ad and payment classes through JNI. A lazily built singleton fetches the
 * current activity, initialises both Java classes and creates the two callback objects whose names
 * the Java side is given. Other methods forward ads, dialogs, sharing and charges to static Java
 * methods. The class also tracks whether a video icon is shown, so touches can be tested against
 * it, and manages per-car video counters in PlayerPrefs that unlock cars. The static gameReward
 * links the reward roll to the end-of-level icon and the coin multiplier.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Evledex4Unity {
    //包名+广告类+方法
    private readonly string AndroidAdClassName = "com.sdkcallsep.UnityCallOnline";
    //包名+支付类+方法
    private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";
    private readonly string AndroidPayClassName = "paycom.paysepnew.PayCallOnline";

	/// <summary>
	/// Set by the seven-argument ShowVideoIcon and cleared by HiddenVideoIcon; while it is false,
	/// CheckInVideoIconArea returns false without asking Java.
	/// </summary>
	private bool isShowVideoIcon = false;
    /// <summary>
    /// Becomes true only in SetTime when the stored date differs from today; nothing in this class
    /// sets it back to false.
    /// </summary>
    private bool notLogin = false;
    private string iconName = "";

    private static Evledex4Unity mInstance = null;

    public Evledex4Unity()
    {
    }

    public static Evledex4Unity Instance
    {
        get
        {
            // The first access builds and initialises the instance, so it needs the Android
            // classes to be loadable; later accesses return the same object.
            if (mInstance == null)
            {
                mInstance = new Evledex4Unity();
                mInstance.Init();
            }
            return mInstance;
        }
    }

    private AndroidJavaClass mAndroidAdClass = null;
    private AndroidJavaClass mAndroidPayClass = null;

    private AndroidJavaObject mAndroidGameObj = null;
    private AndroidJavaObject mActivity = null;
    private AndroidJavaObject mWindow = null;
    /// <summary>
    /// Reward multiplier read by the end_icon choice and by RewardVideo. It starts at 1, which both
    /// treat like 5, and RandomReward sets it to 2 or 5.
    /// </summary>
    public static int gameReward = 1;

	void Init ()
    {
        if (null == mAndroidAdClass)
        {
            mAndroidAdClass = new AndroidJavaClass(AndroidAdClassName);
        }

        if (null == mAndroidPayClass)
        {
            mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);
        }

        // The activity is read first because the init, onCreate and handle-name calls below all
        // pass it.
        if (null == mActivity)
        {
            AndroidJavaClass UnityPlayer = new AndroidJavaClass(UnityPlayerName);
            try
            {
                mActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }
            finally
            {
                // Only the temporary class wrapper is disposed; the activity reference read
                // through it stays in mActivity.
                if (UnityPlayer != null)
                    UnityPlayer.Dispose();
            }
        }

        if (mAndroidAdClass != null && mActivity != null)
        {
            // init and onCreate run only when both the class and the activity exist.
            mAndroidAdClass.CallStatic("init", mActivity);
        }

        if (mAndroidPayClass != null && mActivity != null)
        {
            mAndroidPayClass.CallStatic("onCreate", mActivity);
        }

        if (null == mWindow && mActivity != null)
        {
             mWindow = mActivity.Call<AndroidJavaObject>("getWindow");
        }
		
		//视频回调方法
		GameObject gameObject = new GameObject();
        gameObject.name = "AdVedioCallBack";
        // The name reaches the ad class before the component is added. AddComponent runs
        // AdVedioCallBack.Awake, which makes this object its Instance and keeps it across scene
        // loads.
        SetHandleName(gameObject.name);
        gameObject.AddComponent<AdVedioCallBack>();
		
		//支付回调方法
        GameObject paycallback = new GameObject ();
		paycallback.name = "PayCallback";
		if (mAndroidPayClass != null) {
            // The pay class is told the name alone, while SetHandleName also passes the activity
            // to the ad class.
            mAndroidPayClass.CallStatic("setHandleName", paycallback.name);
		}
		paycallback.AddComponent<AdPayCallback> ();
	}
    
    /*
     * gameobj的名字
    */
	void SetHandleName(String name) 
    {
        mAndroidAdClass.CallStatic("setHandleName", mActivity, name);
    }

    /*
   * 关闭横幅广告
   */
    public void CloseBanner()
    {
        Debug.Log("+++ CloseBanner:");
        mAndroidAdClass.CallStatic("closeBanner", mActivity);
    }

    /*
     插屏广告
    */	
	public void ShowFullScreenAd(String type)
	{
        Debug.Log("+++ ShowFullScreenAd: " + type);
        mAndroidAdClass.CallStatic("showFullAd", mActivity,type);
	}

    /*
     视频广告
   */
    public void ShowVideoAd(String type)
    {
        Debug.Log("+++ ShowVideoAd: " + type);
        mAndroidAdClass.CallStatic("showVideo", mActivity, type);
    }

    /*
     退出游戏
   */
    public void ExitGame()
    {
        if (mAndroidAdClass != null)
        {
            Debug.Log("+++ ExitGame: ");
            mAndroidAdClass.CallStatic("showExitDialog", mActivity, "Are you sure to exit game?");
        }
    }

    /*
    分享fb
   */
    public void ShareFB()
    {
        Debug.Log("+++ ShareFB");
        mAndroidAdClass.CallStatic("shareFb", mActivity);
    }

    /*
    登陆fb
   */
    public void LoginFB()
    {
        // The share happens only once SetTime has found a new day; calling this before SetTime on
        // a fresh launch just logs.
        if (notLogin)
        {
            ShareFB();        
        }
        else
        {
            Debug.Log("+++ Had share today");
        }
    }

    /*
     获取当前时间
   */
    public void SetTime()
    {
        Debug.Log("+++ current day:" + DateTime.Now.Day);
        // Compares the whole date, kept as yyyymmdd.
        int today = DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
        // Today is saved whatever the outcome, so a second call on the same day leaves notLogin as
        // it was.
        if (today != PlayerPrefs.GetInt("last_time",0))
        {
            notLogin = true;
        }
        PlayerPrefs.SetInt("last_time", today);
    }

    /*
   支付
   */
    public void Pay(int payid)
    {
        if (mAndroidPayClass != null)
        {
            Debug.Log("+++ pay id: " + payid);
            mAndroidPayClass.CallStatic("doCharge", payid);
        }
    }

    /// <summary>
    /// Same charge as Pay(int), but payStr is passed to doCharge as an extra argument.
    /// </summary>
    public void Pay (int payid, string payStr)
	{
        if (mAndroidPayClass != null)
        {
            Debug.Log("+++ pay id: " + payid);
            Debug.Log("+++ pay str: " + payStr);
            mAndroidPayClass.CallStatic("doCharge", payid, payStr);
		}
	}

    public bool OnBtnClick(GameObject button)
    {     
        string strname = button.name;
        Debug.Log("+ _ + Click " + strname);
        // Only a button named exactly "Hello" yields false; every other name yields true.
        switch (strname)
        {
            case "Hello":
                return false;
            default:
                break;
        }
        return true;
    }

    /// <summary>
    /// Toast提示
    /// </summary>
    /// <param name="msg"></param>
    public void Toast(string msg)
    {
        Debug.Log("+++ Show Toast:" + msg);
        mAndroidAdClass.CallStatic("showAlertDialog", msg);
    }

    public void ShowVideoRewardDlg(int coin)
    {
        // For coin 50, the message ends with "Coin: 50".
        string msg = string.Format("Congratulations! Get a reward, Coin: {0}", coin);
        Toast(msg);
    }

    //显示视频字符
    public void ShowVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
    {
        iconName = imgName;
        // The icon is marked shown before the Java call, so touches are tested against it from now
        // on.
        isShowVideoIcon = true;
        mAndroidAdClass.CallStatic("showVideoIcon", imgName, position, x, y, w, h, animation);
    }

    //隐藏视频icon
    public void HiddenVideoIcon()
    {
        Debug.Log("+++ Hide icon");
        // Cleared before the Java call, so no later touch is tested against the hidden icon.
        isShowVideoIcon = false;
        mAndroidAdClass.CallStatic("hiddenVideoIcon");
    }

    public void ShowVideoIcon()
    {
        Debug.Log("+++ ShowDoubleIcon");
        // Shows the double-reward icon with fixed layout values and animation on.
        ShowVideoIcon("doublereward_icon", "14", 90, 110, 0, 0, true);
    }

    public void ShowCarVideoIcon()
    {
        string carName;
        //显示图片icon
        int videosLeft = PlayerPrefs.GetInt("car2", 5);
        if (videosLeft > 0 && !Globals.hasCar2)
        {
            carName = "2" + videosLeft.ToString() + "_icon";
            Instance.ShowVideoIcon(carName);
        }
        else
        {
            videosLeft = PlayerPrefs.GetInt("car3", 10);
            if (videosLeft > 0 && !Globals.hasCar3)
            {
                carName = "3" + videosLeft.ToString() + "_icon";
                Instance.ShowVideoIcon(carName);
            }
            else
            {
                videosLeft = PlayerPrefs.GetInt("car4", 15);
                if (videosLeft > 0 && !Globals.hasCar4)
                {
                    carName = "4" + videosLeft.ToString() + "_icon";
                    Instance.ShowVideoIcon(carName);
                }
            }
        }       
    }
	
	/// <summary>
	/// True only when a touch began inside the shown icon and AdVedioCallBack.type matches the
	/// asked kind: Car when car is true, Level otherwise.
	/// </summary>
	public bool VideoCondition(bool car)
	{
		if(car)
		{
			return CheckInVideoIconArea()&&AdVedioCallBack.type==AdVedioCallBack.Video.Car;
		}		
		else
		{
			return CheckInVideoIconArea()&&AdVedioCallBack.type==AdVedioCallBack.Video.Level;
		}
	}

    /*
    判断当前那台车应该设置看视频    
   */
    public void CarVideoBack(GameObject car2, GameObject car3, GameObject car4)
    {
        //显示图片icon       
        string carName;

        //car2
        int videosLeft = PlayerPrefs.GetInt("car2", 5);
        // Each call spends one video on the first eligible car only and then returns, so car3 is
        // reached only once car2 is owned or its counter is zero. With car2 at 5, the counter
        // becomes 4 and "24_icon" is shown.
        if (videosLeft > 0 && !Globals.hasCar2)
        {
            PlayerPrefs.SetInt("car2", videosLeft - 1);
            Debug.Log("+++ car2:" + (videosLeft - 1));
            // Reaching zero unlocks the car and only shows the next car's starting icon.
            if (videosLeft - 1 == 0)
            {
                Toast("Congratulation ! Get the blue car !");
                Globals.hasCar2 = true;
                SecureSaveGameManager.saveHasCar2(true, true);
                // The object passed in for this car is hidden once the car is owned.
                car2.SetActive(false);
                Instance.ShowVideoIcon("310_icon");
                return;
            }
            else if (videosLeft - 1 > 0)
            {
                carName = "2" + (videosLeft - 1).ToString() + "_icon";
                Instance.ShowVideoIcon(carName);
                return;
            }
        }

        //car3
        videosLeft = PlayerPrefs.GetInt("car3", 10);
        if (videosLeft > 0 && !Globals.hasCar3)
        {
            PlayerPrefs.SetInt("car3", videosLeft - 1);
            Debug.Log("+++ car3:" + (videosLeft - 1));
            if (videosLeft - 1 == 0)
            {
                Toast("Congratulation ! Get the yellow car !");
                Globals.hasCar3 = true;
                SecureSaveGameManager.saveHasCar3(true, true);
                car3.SetActive(false);
                Instance.ShowVideoIcon("415_icon");
                return;
            }
            else if (videosLeft - 1 > 0)
            {
                carName = "3" + (videosLeft - 1).ToString() + "_icon";
                Instance.ShowVideoIcon(carName);
                return;
            }
        }
       
        //car4
        videosLeft = PlayerPrefs.GetInt("car4", 15);
        if (videosLeft > 0 && !Globals.hasCar4)
        {
            PlayerPrefs.SetInt("car4", videosLeft - 1);
            Debug.Log("+++ car4:" + (videosLeft - 1));
            // Unlike car2 and car3, finishing car4 shows no further icon.
            if (videosLeft - 1 == 0)
            {
                Toast("Congratulation ! Get the gray car !");
                Globals.hasCar4 = true;
                SecureSaveGameManager.saveHasCar4(true, true);
                car4.SetActive(false);
            }
            else if (videosLeft - 1 > 0)
            {
                carName = "4" + (videosLeft - 1).ToString() + "_icon";
                Instance.ShowVideoIcon(carName);
            }
        }      
    }

    public void ShowVideoIcon(string imgName)
    {
        // end_icon picks its art from gameReward. The default 1 and the value 5 both land on
        // five_icon, and RandomReward never sets 3.
        if (imgName.Equals("end_icon"))
        {
            if(gameReward == 2)
            {
                ShowVideoIcon("two_icon", "14", 50, 100, 400, 140, false);
            }else if(gameReward == 3)
            {
                ShowVideoIcon("three_icon", "14", 50, 103, 0, 0, false);
            }
            else
            {
                ShowVideoIcon("five_icon", "14", 95, 73, 300, 300, true);
            }
        }
        else if (imgName.Equals("unlock_icon"))
        {
            // The unlock preference, default 3, selects unlock3, unlock2 or unlock1. Any other
            // value returns without showing an icon or changing isShowVideoIcon.
            if(PlayerPrefs.GetInt("unlock", 3) == 3)
            {
                ShowVideoIcon("unlock3_icon", "14", 87, 32, 350, 100, false);
            }
            else if(PlayerPrefs.GetInt("unlock", 3) == 2)
            {
                ShowVideoIcon("unlock2_icon", "14", 87, 32, 350, 100, false);
            }
            else if(PlayerPrefs.GetInt("unlock", 3) == 1)
            {
                ShowVideoIcon("unlock1_icon", "14", 87, 32, 350, 100, false);
            }
            else
            {
                return;
            }
        }
        else
        {
            Debug.Log("+++ ShowVideoIcon here:" + imgName);
            ShowVideoIcon(imgName, "14", 88, 17, 400, 150, true);
        }
    }

	//判断是否按中视频icon
    public bool CheckInVideoIconArea()
    {
		if (!isShowVideoIcon)
			return false;
        // Only the first touch in its Began phase counts, so a held finger triggers at most one
        // check and one Java call per touch.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
			float x = Input.GetTouch(0).position.x;
	        float y =  Input.GetTouch(0).position.y;
            // The hit test runs on the Java side with the touch's screen pixel coordinates.
            bool flag =  mAndroidAdClass.CallStatic<bool>("checkVideoIconClick",x,y);    
            Debug.Log("+++ CheckInVideoIconArea : x: " + x + " y: " + y + "flag: " + flag);
            return flag;
        }
        return false;
    }

    public void SetPause()
    {
        // Starts the five-second real-time countdown that AdVedioCallBack.Update checks before
        // showing a full-screen ad.
        AdVedioCallBack.pause = true;
        AdVedioCallBack.pauseTime = Time.realtimeSinceStartup;
    }

    public void PrintChild(Transform trans)
    {
        // Iterating a Transform visits its direct children only, not grandchildren.
        foreach (Transform tran in trans)
        {
            Debug.Log("+++ Child:" + tran.gameObject.name);
        }
    }

    public static bool SetWord1(string text)
    {
        // The match is exact and case-sensitive.
        if (text.Equals("One Time Offer"))
        {         
            return true;
        }
        return false;       
    }

    public void RandomReward()
    {
        // The integer Range excludes its upper bound and so gives 1 to 9. Values 1 to 4 set 2 (4
        // chances in 9), and values 5 to 9 set 5.
        int ran = UnityEngine.Random.Range(1, 10);
        if (ran < 5)
        {
            gameReward = 2;
        }
        else
        {
            gameReward = 5;
        }
    }

    public int RewardVideo(int coin)
    {
        // For coin 20, gameReward 2 gives 40 and 3 gives 60. Any other value, including the
        // default 1, gives 100.
        if(gameReward == 2)
        {
            return coin * 2;
        } else if(gameReward == 3)
        {
            return coin * 3;
        }
        else
        {
            return coin * 5;
        }
    }
}
