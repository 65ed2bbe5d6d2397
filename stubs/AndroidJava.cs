// Stand-in for the Android Java side that the scripts reach through UnityEngine's AndroidJavaObject,
// AndroidJavaClass and AndroidJavaRunnable (and the UnityEngine.Android namespace). There is one
// generic Java side, keyed by method name whatever class is named: getChannel and getOpenUDID answer
// values of the stand-in's own; requestPermissions and bindWeChat answer, on the next frame, by
// calling AndPermission / ReceiveWXCode(code) on the active object named "UnityToJava", as Unity's
// send-message does; runOnUiThread runs its runnable, and a toast made with makeText is written to
// standard error when shown. Every other call is recorded on standard error and returns the default.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        readonly string className;
        string toastText;

        public AndroidJavaObject(string className) => this.className = className;

        public void Call(string methodName, params object[] args) => Java(methodName, args);
        public T Call<T>(string methodName, params object[] args) => (T)(Java(methodName, args) ?? default(T));
        public T CallStatic<T>(string methodName, params object[] args) => (T)(Java(methodName, args) ?? default(T));

        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "LENGTH_LONG") return (T)(object)1;
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + fieldName);
            Record("static field " + fieldName, null);
            return default;
        }

        object Java(string method, object[] args)
        {
            switch (method)
            {
                case "getChannel": return "standin";
                case "getOpenUDID": return OpenUdid();
                case "requestPermissions": SendToUnity("AndPermission", ""); return null;
                case "bindWeChat": SendToUnity("ReceiveWXCode", "standin-wx-" + Guid.NewGuid().ToString("N").Substring(0, 16)); return null;
                case "runOnUiThread": if (args.FirstOrDefault() is AndroidJavaRunnable run) Engine.Guard(() => run()); return null;
                case "makeText": return new AndroidJavaObject("toast") { toastText = args.OfType<string>().FirstOrDefault() ?? "" };
                case "show" when toastText != null: Console.Error.WriteLine("[toast] " + toastText); return null;
                default: Record(method, args); return null;
            }
        }

        /// <summary>An id of 40 hex digits derived from the device's id.</summary>
        static string OpenUdid()
        {
            var hash = SHA1.HashData(Encoding.UTF8.GetBytes("openudid:" + SystemInfo.deviceUniqueIdentifier));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        /// <summary>As Unity's send-message from Java: the named method on the active object "UnityToJava", next frame.</summary>
        static void SendToUnity(string method, string arg) => Engine.Post(() =>
        {
            var target = Engine.Find("UnityToJava");
            if (target == null) Console.Error.WriteLine($"[java] SendMessage: object UnityToJava not found, {method} not called");
            else target.SendMessage(method, arg);
        });

        void Record(string method, object[] args) =>
            Console.Error.WriteLine($"[java] recorded {className.Split('.').Last()}.{method}({string.Join(", ", args ?? new object[0])})");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.Android
{
    /// <summary>Holds the namespace, which the scripts import but take nothing from.</summary>
    internal static class NamespaceHolder { }
}
