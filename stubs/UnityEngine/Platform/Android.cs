// Stand-in for the Unity engine: the Android device and its native ad plug-in (AndroidJavaObject, AndroidJavaClass,
// AndroidJavaProxy, AndroidJavaRunnable). Every call is written to the console and answered plainly: ads on, the ad
// channel the host sets, no ad ready, no reward, no permission, and no package name that passes the game's check.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaProxy
    {
        internal readonly string interfaceName;

        public AndroidJavaProxy(string javaInterface)
        {
            interfaceName = javaInterface;
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        // Host settings: the ad channel the plug-in reports (an AdSdkType name) and the ad-control service id
        // (empty: the game contacts no ad-control server).
        public static string AdChannel = "NONE";
        public static string ServiceId = "";

        static AndroidJavaObject()
        {
            Player.Resetting += () => { AdChannel = "NONE"; ServiceId = ""; };
        }

        internal readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Player.Log("Android: new " + className + "(" + Format(args) + ")");
        }

        internal AndroidJavaObject(string className, bool quiet)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args) => Invoke(methodName, args);
        public void CallStatic(string methodName, params object[] args) => Invoke(methodName, args);
        public T Call<T>(string methodName, params object[] args) => Answer<T>(Invoke(methodName, args));
        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(Invoke(methodName, args));
        public T Get<T>(string fieldName) => Answer<T>(Invoke(fieldName, null));
        public T GetStatic<T>(string fieldName) => Answer<T>(Invoke(fieldName, null));

        public void Dispose() { }

        string Invoke(string name, object[] args)
        {
            Player.Log("Android: " + className + "." + name + (args == null ? "" : "(" + Format(args) + ")"));
            // The activity runs what it is given on its UI thread.
            if (name == "runOnUiThread" && args != null)
                foreach (var r in args.OfType<AndroidJavaRunnable>()) r();
            return name;
        }

        static T Answer<T>(string name)
        {
            object answer;
            switch (name)
            {
                case "getSdkType": answer = AdChannel; break;
                case "getServiceId": answer = ServiceId; break;
                case "getPredefinedPackageName": answer = null; break; // no package name to compare with
                default:
                    if (typeof(T) == typeof(string)) answer = "";
                    else if (typeof(T) == typeof(AndroidJavaObject)) answer = new AndroidJavaObject(name, true);
                    else answer = default(T); // false, 0 (nothing ready), null arrays
                    break;
            }
            return (T)answer;
        }

        static string Format(object[] args)
        {
            if (args == null) return "";
            return string.Join(", ", args.Select(a => a switch
            {
                null => "null",
                string s => "\"" + s + "\"",
                AndroidJavaObject o => o.className,
                AndroidJavaProxy p => p.interfaceName,
                AndroidJavaRunnable _ => "runnable",
                IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
                _ => a.ToString(),
            }));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true)
        {
        }
    }
}
