/*
 * Receives comma-separated payment results on a persistent scene object and hands the pay id of a
 * successful result to one registered callback. Evledex4Unity creates the object and gives its
 * name to the pay class. SetCallback must run before the result arrives, and each registered
 * callback fires at most once.
 */
using System;
using UnityEngine;

public class AdPayCallback : MonoBehaviour {

    private System.Action<int> callback;

    //静态实例  
    private static AdPayCallback mInstance;

    public static int _id;

    public static AdPayCallback Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new AdPayCallback();
            }
            
            return mInstance;
        }
    }

    void Awake()
    {
        Debug.Log("+++AdPayCallback Awake: ");
        mInstance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    // 中间回调函数  
    public void handleResult(string result)
    {
        Debug.Log("+++AdPayCallback handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            string[] strlist = result.Split(',');
            // Only a first field of "1" counts: for "1,3" the callback gets 3. Any other first
            // field leaves the callback registered, and a success result must carry an integer
            // second field.
            if (strlist[0].Equals("1"))
            {
                Debug.Log("+++AdPayCallback payId : " + strlist[1]);
                if (callback != null)
                {
                    Debug.Log("+++ callback is not null");
                    callback(int.Parse(strlist[1]));
                    callback = null;
                }
            }
        }
    }		
	
		
    //用于注册回调  
    public void SetCallback(System.Action<int> action)
    {
        this.callback = action;
    }

    // Update is called once per frame  
    void Update()
    {
		
    }

    public static string _pay = "";
}
