// Stand-in for the Android side, not the phone: Unity's AndroidJavaClass and AndroidJavaObject find
// the classes below by their Java names and call them by reflection; UnityPlayer, the ad SDK and the
// pay SDK print what the phone would show and answer Unity through UnitySendMessage.
using System;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly Type type;
        private readonly object instance;

        internal AndroidJavaObject(Type type, object instance)
        {
            this.type = type;
            this.instance = instance;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Invoke<T>(instance, methodName, args);
        }

        public void Dispose()
        {
            // No Java reference is held here, so there is nothing to release.
        }

        protected T Invoke<T>(object target, string methodName, object[] args)
        {
            object[] values = Array.ConvertAll(args, arg => arg is AndroidJavaObject java ? java.instance : arg);
            MethodInfo method = Array.Find(type.GetMethods(), m => m.Name == methodName && m.GetParameters().Length == values.Length);
            return Wrap<T>(method.Invoke(target, values));
        }

        protected static T Wrap<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(value.GetType(), value);
            }
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(typeof(AndroidJavaClass).Assembly.GetType(className, true), null)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke<object>(null, methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Invoke<T>(null, methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Wrap<T>(type.GetField(fieldName).GetValue(null));
        }
    }
}

namespace com.unity3d.player
{
    public class Window
    {
    }

    public class Activity
    {
        private readonly Window window = new Window();

        public Window getWindow()
        {
            return window;
        }
    }

    public static class UnityPlayer
    {
        public static readonly Activity currentActivity = new Activity();

        // Calls method(message) on the components of the GameObject of that name.
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            foreach (GameObject gameObject in GameObject.all.ToArray())
            {
                if (gameObject.name == objectName)
                {
                    foreach (MonoBehaviour component in gameObject.components.ToArray())
                    {
                        component.Send(methodName, message);
                    }
                }
            }
        }
    }
}

namespace com.sdkcallsep
{
    /// <summary>
    /// Stand-in for the ad SDK (an ad service): shows nothing but a line of what the phone would
    /// show, and keeps what it showed last and the video icon on screen.
    /// </summary>
    public static class UnityCallOnline
    {
        public static string shown;
        public static string icon;
        private static string handleName;

        private static void Show(string what)
        {
            Console.WriteLine("[ad sdk] " + what);
            shown = what;
        }

        public static void init(object activity)
        {
            Show("ready");
        }

        public static void setHandleName(object activity, string name)
        {
            handleName = name;
        }

        public static void showFullAd(object activity, string type)
        {
            Show("full screen ad " + type);
        }

        // Plays the video to its end and tells the game it was watched.
        public static void showVideo(object activity, string type)
        {
            Show("video ad " + type);
            com.unity3d.player.UnityPlayer.UnitySendMessage(handleName, "handleResult", "1," + type);
        }

        public static void closeBanner(object activity)
        {
            Show("banner closed");
        }

        public static void showExitDialog(object activity, string message)
        {
            Show(message);
        }

        public static void shareFb(object activity)
        {
            Show("Facebook share");
        }

        public static void showAlertDialog(string message)
        {
            Show(message);
        }

        public static void showVideoIcon(string img, string position, int x, int y, int w, int h, bool animation)
        {
            icon = img;
            Show("video icon " + img + " at " + position + " " + x + "," + y + " " + w + "x" + h + (animation ? " animated" : ""));
        }

        public static void hiddenVideoIcon()
        {
            icon = null;
            Show("video icon hidden");
        }

        public static bool checkVideoIconClick(float x, float y)
        {
            return icon != null;
        }
    }
}

namespace paycom.paysepnew
{
    /// <summary>
    /// Stand-in for the pay SDK (a billing service): it takes no money and answers unpaid,
    /// "0,payid". Only a test's own call to AnswerPaidOnce makes the next charge answer "1,payid".
    /// </summary>
    public static class PayCallOnline
    {
        private static string handleName;
        private static bool paidOnce;

        public static void AnswerPaidOnce()
        {
            paidOnce = true;
        }

        public static void onCreate(object activity)
        {
            Console.WriteLine("[pay sdk] ready");
        }

        public static void setHandleName(string name)
        {
            handleName = name;
        }

        public static void doCharge(int payid)
        {
            doCharge(payid, "");
        }

        public static void doCharge(int payid, string payStr)
        {
            string result = (paidOnce ? "1," : "0,") + payid;
            paidOnce = false;
            Console.WriteLine("[pay sdk] charge " + payid + " " + payStr + ": " + result);
            com.unity3d.player.UnityPlayer.UnitySendMessage(handleName, "handleResult", result);
        }
    }
}
