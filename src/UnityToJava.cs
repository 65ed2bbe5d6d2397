/*
 * Bridge between Unity and an Android Java helper class through AndroidJavaObject calls.
 * GetInstance lazily builds the instance and the Java handles on the first call. The getters and
 * some calls run only on Android and return fixed fallbacks elsewhere, while the reporting methods
 * call javaObject with no platform check. Account binding spans two calls: GetVXBangDing records
 * the bind type and starts the Java bind, then ReceiveWXCode sends the returned code with that
 * type to MNetManager.Bind.
 */
using EmbedSdk;
using LitJson;
using UnityEngine;
using UnityEngine.Android;

public class UnityToJava : MonoBehaviour
{
    private static UnityToJava _instance;

    static AndroidJavaClass javaClass;
    static AndroidJavaObject javaObject;
    /// <summary>
    /// Bind type kept between GetVXBangDing and ReceiveWXCode.
    /// </summary>
    static int whoSBind;

    /// <summary>
    /// The first call creates the instance and runs Init. Later calls return the same object
    /// without touching Java again.
    /// </summary>
    public static UnityToJava GetInstance()
    {
        if (_instance == null)
        {
            _instance = new UnityToJava();
            Init();
        }
        return _instance;
    }

    /// <summary>
    /// Creates both an object instance and a class handle for the same Java class.
    /// </summary>
    private static void Init()
    {
        javaObject = new AndroidJavaObject("com.pelvatro.answerhero608.utils.JavaToUnity");
        javaClass = new AndroidJavaClass("com.pelvatro.answerhero608.utils.JavaToUnity");
    }

    //请求授权
    public void requestPermissions()
    {
        if(Application.platform==RuntimePlatform.Android)
        {
            javaObject.Call("requestPermissions");
        }
    }

    //允许授权
    public void AndPermission()
    {
        Debug.Log("mmmmmm获取权限回调了");
        // Broadcasts MSdkInit once permission is granted.
        MEventControl.MSdkInit.BroadCastEvent();
    }
    public void Btn_Click()
    {
        GetChannel();
        GameReportOnEventRegister("测试", true);
        StatisticsSDKOnProfileSignIn("0", "测试1", "测试2");
    }

    /// <summary>
    /// 头条的 channel
    /// </summary>
    /// <returns></returns>
    public string GetChannel()
    {
        // Off Android this returns a fixed channel string, and getOpenUDID returns an empty
        // string.
        string ifo = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
            ifo = javaObject.Call<string>("getChannel");
        else
            ifo = "toutiaotest2";
        return ifo;
    }

    /// <summary>
    /// 获取唯一id
    /// </summary>
    /// <returns></returns>
    public string getOpenUDID()
    {
        string tt = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            tt = javaObject.Call<string>("getOpenUDID");
        }
        else
        {
            tt = "";
        }
        return tt;
    }

    /// <summary>
    /// 按键行为上报
    /// </summary>
    /// <returns></returns>
    public void AppLogOnEventV3(string eventParms)
    {
        string tt = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
            javaObject.Call("AppLogOnEventV3", eventParms);
    }


    public void AppLogSetUserUniqueID(string eventParms)
    {
        string tt = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
            javaObject.Call("AppLogSetUserUniqueID", eventParms);
    }

    /// <summary>
    /// 获取绑定
    /// </summary>
    /// <returns></returns>
    public void GetVXBangDing(int bind)
    {
        Debug.Log("mmmmmmmWhoBindNew:" + whoSBind);
        GTips._instance.ShowInfo("跳转微信中");
        // Saved before the Java call so that a later ReceiveWXCode sends it with the code.
        whoSBind = bind;
        if (Application.platform == RuntimePlatform.Android)
            javaObject.Call("bindWeChat");
    }

    public void ReceiveWXCode(string code)
    {
        Debug.Log("mmmmmmweix回来的:" + code);
        MNetManager.GetInstance().Bind(code, whoSBind);
    }

    /// <summary>
    /// Static and independent of Init. It fetches the current activity from UnityPlayer and posts
    /// the Toast to runOnUiThread, because Android toasts must be made on the UI thread.
    /// </summary>
    public static void MakeToast(string info)
    {
        AndroidJavaClass PlayerActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = PlayerActivity.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
        jo.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            Toast.CallStatic<AndroidJavaObject>("makeText", jo, info, Toast.GetStatic<int>("LENGTH_LONG")).Call("show");
        }));
    }
    /// <summary>
    /// Unlike the getters, this method and the ones below it have no platform check and need
    /// javaObject to have been created by Init.
    /// </summary>
    public void GameReportOnEventRegister(string method,bool success)
    {
        javaObject.Call("GameReportOnEventRegister", method, success);
    }

    public void StatisticsSDKOnProfileSignIn(string id,string name,string from)
    {
        javaObject.Call("StatisticsSDKOnProfileSignIn", id, name, from);
    }

    public void StatisticsSDKOnEvent(string id)
    {
        javaObject.Call("StatisticsSDKOnEvent", id);
    }


    /// <summary>
    /// Overload that also sends a label with the event id.
    /// </summary>
    public void StatisticsSDKOnEvent(string id,string label)
    {
        javaObject.Call("StatisticsSDKOnEvent", id, label);
    }


}
