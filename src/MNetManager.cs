using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// 网络请求管理类
/// 主要是提供具体的所需的请求好的JsonData格式和请求方式
/// </summary>
public class MNetManager
{
    // The server address: the GAME_DOMAIN setting, else the game's own server.
    private readonly string Domain = Environment.GetEnvironmentVariable("GAME_DOMAIN") ?? "https://api.answerquiz.example";
    /// <summary>
    /// Sent as package_name in every request, and also joined into the signed text of every request
    /// method here.
    /// </summary>
    private readonly string Packe_Name = "com.example.answerhero608";
    /// <summary>
    /// Sent as version_code by every request method in this class, including UnBind, which adds it
    /// after signing.
    /// </summary>
    private readonly string Version_Code = "1.0.0";

    /// <summary>
    /// The one shared instance, created by GetInstance on first use. Every caller therefore shares
    /// whosendSum, teShuchuLi, bindStatu and txMid on it, and a request made anywhere can change
    /// what another pending reply is routed by.
    /// </summary>
    protected static MNetManager _instance;

    StringBuilder sb = new StringBuilder();

    // "/act/api/v1/home/page";
    private const string OpenGameModel = "/act/api/v1/home/page";

    // "/act/api/v1/scholar/ship/list";
    private const string ScholarshipModel = "/act/api/v1/scholar/ship/list";

    // "/act/api/v1/sign";
    private const string SignInSave = "/act/api/v1/sign";

    // "/act/api/v1/mobile/save";
    private const string SignInPhone = "/act/api/v1/mobile/save";

    // "/act/api/v1/scholar/ship/receive";
    private const string ScholarshipMoney = "/act/api/v1/scholar/ship/receive";

    // "/mission/api/v1/list"
    private const string TaskConfig = "/mission/api/v1/list";

    // "/luckDraw/api/v1/config"
    private const string Lottery = "/luckDraw/api/v1/config";

    // "/luckDraw/api/v1/doLuckDraw"
    private const string LotteryOkay = "/luckDraw/api/v1/doLuckDraw";

    // "/app_login/api/v1/info"
    private const string MyInfo = "/app_login/api/v1/info";

    // "/withdraw/api/config/list"
    private const string GetMyMoney = "/withdraw/api/config/list";

    // "/common/api/v1/red"
    private const string GetRedDot = "/common/api/v1/red";

    // "/ques/api/v1/barrage"
    private const string GetBarrage = "/ques/api/v1/barrage";

    /// <summary>
    /// Endpoint paths. Each is both appended to Domain in HTTP_POST and compared against in
    /// DispatchInfo, so editing a path changes the target URL and the routing of its reply
    /// together. All paths in this class are distinct, which DispatchInfo relies on because it
    /// stops at the first equal path.
    /// </summary>
    private readonly string register = "/app_login/api/v1/register";
    private readonly string bind = "/app_login/api/v1/bind";
    private readonly string bind_check = "/app_login/api/v1/bind_check";
    private readonly string unBind = "/app_login/api/v1/unBind";
    private readonly string page = "/ques/api/v1/home/page";
    private readonly string AnswerInfo = "/ques/api/v1/next/info";
    /// <summary>
    /// Replies from this path reach DispatchInfo but raise no event, so Finish has no reply
    /// listener.
    /// </summary>
    private readonly string AnswerFinish = "/ques/api/v1/finish";
    private readonly string consecutive = "/ques/api/v1/stop/consecutive";
    /// <summary>
    /// Used by both Pro_Submit and GetTaskMoney. DispatchInfo tells their replies apart only
    /// through the whosendSum value restored by HTTP_POST.
    /// </summary>
    private readonly string submit = "/mission/api/v1/submit";
    private readonly string WithDrawList = "/withdraw/api/coin/list";
    private readonly string WithDrawGetInfo = "/withdraw/api/v1/get_info";
    /// <summary>
    /// The withdrawal request itself, sent by MWithDraw_Request, with its reply going to
    /// H_GetTheMoney. It is separate from the GetMyMoney constant, whose config-list reply goes to
    /// H_GetMyMoney_Config.
    /// </summary>
    private readonly string GetMyMoneyNew = "/withdraw/api/entry/pay/request_withdraw";
    private readonly string logout = "/app_login/api/v1/logout";
    private readonly string VideoFinish = "/video/api/v1/finish";
    private readonly string ChatNews = "/chat/api/v1/group/news";
    private readonly string ChatChat = "/chat/api/v1/chat";
    private readonly string Popup = "/ques/api/v1/cancel/popup";
    /// <summary>
    /// Like AnswerFinish and Popup, replies to this path are matched in DispatchInfo but broadcast
    /// to no event.
    /// </summary>
    private readonly string SaveData = "/landing/saveData";

    // "/mission/api/v1/reward/config"
    private readonly string RewardConfig = "/mission/api/v1/reward/config";

    //信任验证提交次数区分
    private string whosendSum = "";
    //提现中ody暂存id
    public string txMid = "";
    //单独处理传递参数
    private string teShuchuLi = "";

    /// <summary>
    /// A value of 0 routes a bind reply to MBind, and any other value routes it to MBindTwo. Bind
    /// sets it, and DispatchInfo reads it when the reply arrives; HTTP_POST does not save it per
    /// request as it does for whosendSum, so a second Bind before the first reply replaces it for
    /// both.
    /// </summary>
    private int bindStatu;

    /// <summary>
    /// Creates the instance on the first call and returns that same object on every later call. No
    /// constructor is declared, so the field initializers are what set Domain and the endpoint
    /// paths.
    /// </summary>
    public static MNetManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new MNetManager();
        }
        return _instance;
    }


    /// <summary>
    /// Sends a GET to the URL exactly as given, without Domain, and waits for it to finish before
    /// disposing it. The response is neither read nor dispatched.
    /// </summary>
    IEnumerator HTTP_GET(string Url)
    {
        //UnityWebRequest.Get返回一个UnityWebRequest，该UnityWebRequest配置为通过HTTP GET执行网络交互
        UnityWebRequest www = UnityWebRequest.Get(Url);

        yield return www.SendWebRequest();
        www.Dispose();
    }

    /// <summary>
    /// Coroutine that posts one prepared JSON body and dispatches the reply. Request methods start
    /// it through CoroutineManager.DoCoroutine and return at once, so no caller can use a result
    /// directly; replies arrive only through MEventControl events.
    /// </summary>
    IEnumerator HTTP_POST(string ApiUrl, string JsonD)
    {
        // ApiUrl itself stays unprefixed, because DispatchInfo matches replies on the bare path.
        string Url = Domain + ApiUrl;


        byte[] postBytes = System.Text.Encoding.Default.GetBytes(JsonD);
        UnityWebRequest requestPost = new UnityWebRequest(Url, "POST");
        requestPost.uploadHandler = new UploadHandlerRaw(postBytes);
        requestPost.downloadHandler = new DownloadHandlerBuffer();
        // Ten seconds. Past that the request fails with a timeout error, which the branch below
        // recognizes by its error text.
        requestPost.timeout = 10;
        //设置post请求文本头部类型
        requestPost.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
        // Who sent a submit and which video mission finished belong to this request; a later
        // request may change them before this reply comes.
        string sentBy = whosendSum, videoMission = teShuchuLi;
        // Control returns to Unity here, and other request methods may run and overwrite
        // whosendSum and teShuchuLi before this reply comes back. That is why the copies above are
        // taken before this yield.
        yield return requestPost.SendWebRequest();

        // On either flag the reply is not dispatched, so listeners of that endpoint's event hear
        // nothing when a request fails; the user sees only a tip or, for registration, a resend.
        if (requestPost.isNetworkError || requestPost.isHttpError)
        {
            //注册超时重新注册
            if (ApiUrl == register && requestPost.error == "Request timeout") {
                // Builds and sends a fresh registration with a new timestamp and sign. No attempt
                // count is kept, so registration is resent for as long as each attempt times out.
                Register();
            }
            else if (requestPost.error == "Request timeout") {
                // For every other endpoint a timeout only shows this tip; the request is not sent
                // again.
                GTips._instance.ShowInfo("超时,请重试");
            }
            else {
                // Any other network failure or HTTP error status ends here with a general tip.
                GTips._instance.ShowInfo("当前网络波动较大，请稍后再试");
            }
        }
        else
        {
            //处理返回结果
            string Result_Json = requestPost.downloadHandler.text;
            // Puts back the values this request was sent with, so DispatchInfo routes a submit or
            // video reply by its own request. For example, if Pro_Submit runs with one whoSend and
            // GetTaskMoney runs before its reply, the submit reply still sees its own name here
            // rather than "Task". The restored values stay in the fields until the next request or
            // reply changes them.
            whosendSum = sentBy;
            teShuchuLi = videoMission;
            //UI显示
            DispatchInfo(ApiUrl, Result_Json);
        }
        // Runs after dispatch on success and after the tip on failure; listeners receive only the
        // reply text, never the request object.
        requestPost.Dispose();
    }

    /// <summary>
    /// Returns an empty string. Every request here takes its user id from MPlayerDataManager.UserID
    /// instead.
    /// </summary>
    public string GetUserID()
    {
        return "";
    }

    // 请求：游戏注册
    public void Register()
    {
        // Registration payload. Unlike the requests below it sends no userId, and it adds openudId
        // taken from UnityToJava.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        requestJsonData["openudId"] = UnityToJava.GetInstance().getOpenUDID();
        // Serialized before sign is added, so the signed body excludes the sign field.
        // Form_Conversion runs here and again on the final text, so the body posted carries the
        // same characters the sign was computed over.
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        // The hash takes AMD5's CreatorMd5 value and the text joined just above, made of channel,
        // package name, device id, timestamp and the body in that order. Reordering these parts,
        // or changing a body field after bodyIsT was taken, changes what is hashed.
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        // Second serialization, now including sign; this is the text actually posted.
        string registerIsT = Form_Conversion(requestJsonData.ToJson());
        // A reply goes to MRegiset. A timeout comes back here through HTTP_POST's error branch,
        // which calls Register again.
        CoroutineManager.DoCoroutine(this.HTTP_POST(register, registerIsT));
    }

    // 切换账号
    public void Bind(string bind_code, int a)
    {
        // Saved before sending so DispatchInfo can route the reply to MBind or MBindTwo. Any later
        // Bind call replaces it, even if this reply has not arrived yet.
        this.bindStatu = a;
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        requestJsonData["app_id"] = "YOUR_WECHAT_APP_ID";
        requestJsonData["bind_code"] = bind_code;
        // Bind sends the user as user_id, while the other requests carrying a user send it as
        // userId.
        requestJsonData["user_id"] = MPlayerDataManager.GetInstance().UserID;
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string bindIsT = Form_Conversion(requestJsonData.ToJson());
        // Posted to the bind path, and its reply is routed by bindStatu as it stands when the
        // reply arrives.
        CoroutineManager.DoCoroutine(this.HTTP_POST(bind, bindIsT));
    }

    public void UnBind()
    {
        // Signing differs in this method. The sign covers only channel, package name, device id
        // and timestamp, with no body part. Then version_code, platform and userId are added after
        // it, so those three fields are sent but are not part of the signed text.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        //需要版本号
        requestJsonData["version_code"] = this.Version_Code;

        requestJsonData["platform"] = "a";
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        // The only serialization here, taken after sign is set; this is the posted text and not a
        // signed part.
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        // A reply goes to MUnBind.
        CoroutineManager.DoCoroutine(this.HTTP_POST(unBind, bodyIsT));
    }

    public void Page()
    {
        // Sends only the common fields: channel, device_id, package_name, timestamp, version_code,
        // platform and userId. Most methods below repeat this base and add their own keys. A reply
        // goes to MPage.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string pageIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(this.HTTP_POST(page, pageIsT));
    }

    //答题查询下一题 “/ques/api/v1/next/info"
    public void Info()
    {
        // Same fields as Page and only the path differs; a reply goes to MAnswerInfo.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string infoIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(this.HTTP_POST(AnswerInfo, infoIsT));
    }


    // "/ques/api/v1/finish"
    public void Finish(string result)
    {
        // Adds level, taken from MPlayerDataManager.GateLv at call time, and the caller's result
        // string. No event is raised for the reply.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        // GateLv is read when this request is built, so a level change made afterwards does not
        // affect what this request reports.
        requestJsonData["level"] = MPlayerDataManager.GetInstance().GateLv;
        requestJsonData["result"] = result;
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);

        string AnswerIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(HTTP_POST(AnswerFinish, AnswerIsT));
    }

    //"/ques/api/v1/stop/consecutive"
    public void Consecutive()
    {
        // Common fields only; a reply goes to MConsecutive.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string AnswerIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(HTTP_POST(consecutive, AnswerIsT));
    }

    /// <summary>
    /// Submits a mission result, and whoSend decides which event hears the reply. SendAdName.xinren
    /// or SendAdName.LianDui go to Msubmit, "Task" goes to H_GetTaskMoney, and any other value goes
    /// to MsubmitNew.
    /// </summary>
    public void Pro_Submit(string whoSend,string Mid,string quesCount = "", string quesResult = "",string multi = "1", string ecpm = "0")
    {
        // Set before the request is started so that HTTP_POST copies it at send time and restores
        // it for this reply's routing.
        whosendSum = whoSend;
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] =SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        requestJsonData["missionId"] = Mid;
        // multi defaults to "1" and is always sent, as a string.
        requestJsonData["multi"] = multi;
		// quesCount and quesResult are left out entirely when empty, so the server receives no key
		// rather than an empty value.
		if (quesCount != string.Empty) {
            requestJsonData["quesCount"] = quesCount;
        }
        //当前答题结果。0.失败1.成功
        //答题成功为答题正确
        if (quesResult != string.Empty) {
            requestJsonData["quesResult"] = quesResult;
        }
        //ecpm检测
        if (MPlayerDataManager.GetInstance().Ecpm == "" || MPlayerDataManager.GetInstance().Ecpm == null) {
            ecpm = "0";
        } else {
            ecpm = MPlayerDataManager.GetInstance().Ecpm;
            MPlayerDataManager.GetInstance().Ecpm = "0";
        }
        requestJsonData["ecpm"] = ecpm;
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(),sign_mess);
        string submitIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(HTTP_POST(submit, submitIsT));
    }

    //"/withdraw/api/coin/list" 
    public void WithDraw_List()
    {
        // Common fields only; a reply goes to MWithDrawList.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string WithDrawIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(HTTP_POST(WithDrawList, WithDrawIsT));
    }

    //“/withdraw/api/v1/get_info” 
    public void WithDraw_GetInfo()
    {
        // Common fields only; a reply goes to MWithDrawGetInfo.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string WithDrawGetInfoIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(HTTP_POST(WithDrawGetInfo, WithDrawGetInfoIsT));
    }

    //“/withdraw/api/entry/pay/request_withdraw”
    //withdraw_channel支付宝：0 微信：1 银行卡：3
    public void MWithDraw_Request(string mission_id, string bizType = "noLimitCoin", string withdraw_channel = "3")
    {
        // Holds the mission id of the most recent withdrawal request on the shared instance, and
        // each call replaces it.
        txMid = mission_id;
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        //体现中判断
        if (Singleton<GetMyMoney_Model>.Ins.recordId != null && Singleton<GetMyMoney_Model>.Ins.recordId != "-999") {
            requestJsonData["recordId"] = Singleton<GetMyMoney_Model>.Ins.recordId;
        }
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        // The key here is mission_id, unlike missionId in the submit and video requests.
        requestJsonData["mission_id"] = mission_id;
        requestJsonData["bizType"] = bizType;
        requestJsonData["withdraw_channel"] = withdraw_channel;
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string GetMyMoneyNewIsT = Form_Conversion(requestJsonData.ToJson());
        // A reply goes to H_GetTheMoney.
        CoroutineManager.DoCoroutine(HTTP_POST(GetMyMoneyNew, GetMyMoneyNewIsT));
    }

    //"/app_login/api/v1/logout"
    public void Logout() {
        // Common fields only; a reply goes to MLogout.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string logoutIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(HTTP_POST(logout, logoutIsT));
    }

    // "/video/api/v1/finish"
    //missionId	视频任务ID
    public void Video_Finish(string missionId, string groupId = "", 
        string adPlatform = "", string platformAdId = "", string adID = "", string ecpm = "0", 
        int adType = 1)
    {
        // Stored before sending so HTTP_POST can restore it for routing. Replies for
        // question_relive and question_tip go to MVideoFinishTeShu, and all others go to
        // MVideoFinish.
        teShuchuLi = missionId;
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        requestJsonData["missionId"] = missionId;
        // The ad given by the caller, else the last one shown.
        requestJsonData["adPlatform"] = adPlatform != "" ? adPlatform : MPlayerDataManager.GetInstance().adPlatform;
        requestJsonData["platformAdId"] = platformAdId != "" ? platformAdId : MPlayerDataManager.GetInstance().adPlatform_ID;
        // An empty adID falls back to MADManager._instance.SelfAdUid, so that instance must exist
        // when a video finish is sent without an ad id.
        requestJsonData["adId"] = adID != "" ? adID : MADManager._instance.SelfAdUid;
        // adType is an int, so it is serialized as a JSON number, unlike the string fields around
        // it.
        requestJsonData["adType"] = adType;
        // teShuchuLi equals missionId at this point, so groupId is sent only for the
        // "group_chat_reward_ecpm" mission and otherwise never appears in the body.
        if (teShuchuLi == "group_chat_reward_ecpm") {
            requestJsonData["groupId"] = groupId;
        }
        // Unlike Pro_Submit and GetTaskMoney, this method does not reset the stored Ecpm after
        // reading it. The same value stays for the next request that reads it. The ecpm argument
        // is replaced in both branches.
        if (MPlayerDataManager.GetInstance().Ecpm == "" || MPlayerDataManager.GetInstance().Ecpm == null) {
            ecpm = "0";
        } else {
            ecpm = MPlayerDataManager.GetInstance().Ecpm;
        }
        requestJsonData["ecpm"] = ecpm;
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string VideoFinishIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(HTTP_POST(VideoFinish, VideoFinishIsT));
        
    }

    //"/chat/api/v1/group/news"
    public void Chat_News(string lastReqId)
    {
        // lastReqId is sent as given, with no check; a reply goes to MChatNews.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        requestJsonData["lastReqId"] = lastReqId;
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string ChatNewsIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(HTTP_POST(ChatNews, ChatNewsIsT));
    }

    //"/chat/api/v1/chat"
    public void Chat_Chat(string groupId,string message)
    {
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        requestJsonData["groupId"] = groupId;
        requestJsonData["message"] = message;
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string ChatChatIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(HTTP_POST(ChatChat, ChatChatIsT));
    }

    //“/ques/api/v1/cancel/popup”
    public void Pop_up()
    {
        // Common fields only; no event is raised for the reply.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string PopupIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(HTTP_POST(Popup, PopupIsT));
    }

    //OpenGameModel /act/api/v1/home/page
    public void OpenGame_Model()
    {
        // This home page path sits under /act/, separate from Page's /ques/ path; a reply goes to
        // H_OpenGame.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string OpenGameIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(HTTP_POST(OpenGameModel, OpenGameIsT));
    }

    //奖学金ScholarshipModel  /act/api/v1/scholar/ship/list
    public void Scholarship_Model()
    {
        // Common fields only, inserted in a different order from Page; a reply goes to
        // H_ScholarshipModel.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        requestJsonData["platform"] = "a";
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string Scholarship_Config = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(HTTP_POST(ScholarshipModel, Scholarship_Config));
    }

    //奖学金领取ScholarshipMoney /act/api/v1/scholar/ship/receive
    public void Scholarship_Get(string missionId)
    {
        // Adds missionId to the common fields. A reply goes to H_SignInSaveMoney, the same family
        // of events as the sign-in requests.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["missionId"] = missionId;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string ScholarshipMoneyIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(HTTP_POST(ScholarshipMoney, ScholarshipMoneyIsT));
    }

    //签到保存SignInSave  /act/api/v1/sign
    public void SignInSave_Get()
    {
        // Common fields only; a reply goes to H_SignInSave.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string SignInSaveIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(HTTP_POST(SignInSave, SignInSaveIsT));
    }

    //签到提交手机号SignInPhone  /act/api/v1/mobile/save
    public void SignInPhone_Get(string _mobile,string _operator)
    {
        // mobile and operator are sent exactly as passed, with no format check here; a reply goes
        // to H_SignInPhone.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["mobile"] = _mobile;
        requestJsonData["operator"] = _operator;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string SignInPhoneIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(HTTP_POST(SignInPhone, SignInPhoneIsT));
    }

    //获取TaskConfig 任务配置  / mission / api / v1 / list
    public void GetTaskConfig()
    {
        // Common fields only; a reply goes to H_TaskConfig.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string TaskConfigIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(HTTP_POST(TaskConfig, TaskConfigIsT));
    }

    //获取Lottery配置  /luckDraw/api/v1/config
    public void GetLotteryConfig()
    {
        // Common fields only; a reply goes to H_LotteryConfig.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string LotteryIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(HTTP_POST(Lottery, LotteryIsT));
    }

    //获取LotteryOkay领取  /luckDraw/api/v1/doLuckDraw
    public void GetLotterOkay()
    {
        // Sends luckRecordId read from Singleton<Lottery_Model> at call time, so whatever that
        // model holds then is the record drawn against. A reply goes to H_LotteryOkay.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        requestJsonData["version_code"] = this.Version_Code;
        string luckRecordId = Singleton<Lottery_Model>.Ins.recordId;
        requestJsonData["luckRecordId"] = luckRecordId;
        requestJsonData["platform"] = "a";
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string LotteryOkayIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(HTTP_POST(LotteryOkay, LotteryOkayIsT));
    }

    //任务那边获取金币
    public void GetTaskMoney(string _missionId,string _multi,string _taskId,string ecpm = "0")
    {
        //任务类型
        whosendSum = "Task";
        // whosendSum was set to "Task" just above. This request posts to the same submit path as
        // Pro_Submit, but its reply is routed to H_GetTaskMoney.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["missionId"] = _missionId;
        requestJsonData["multi"] = _multi;
        // taskId is sent alongside missionId and multi; Pro_Submit sends no taskId.
        requestJsonData["taskId"] = _taskId;
        requestJsonData["platform"] = "a";
        // Same rule as Pro_Submit: the ecpm argument is discarded, and a non-empty stored Ecpm is
        // sent once and then reset to "0".
        if (MPlayerDataManager.GetInstance().Ecpm == "" || MPlayerDataManager.GetInstance().Ecpm == null) {
            ecpm = "0";
        } else {
            ecpm = MPlayerDataManager.GetInstance().Ecpm;
            MPlayerDataManager.GetInstance().Ecpm = "0";
        }
        requestJsonData["ecpm"] = ecpm;
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string TaskMoneyIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(HTTP_POST(submit, TaskMoneyIsT));
    }

    //GetMyInter_Config获取个人信息「app_login / api / v1 / info」
    public void GetMyInfo_Config()
    {
        // Common fields only; a reply goes to H_GetMyInter_Config.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string MyInterIsT = Form_Conversion(requestJsonData.ToJson());
        // Logs the full posted text, sign included, to the Unity console before sending.
        Debug.Log("<color=green>" + MyInterIsT + "</color>");
        CoroutineManager.DoCoroutine(HTTP_POST(MyInfo, MyInterIsT));
    }

    //GetMyMoney_Config「/withdraw/api/config/list」提现列表
    public void Get_GetMoney_Config()
    {
        // Common fields only; a reply goes to H_GetMyMoney_Config.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string GetMyMoneyIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(HTTP_POST(GetMyMoney, GetMyMoneyIsT));
    }

    //GetRedDotConfig 「/common/api/v1/red」
    public void GetRedDotData()
    {
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string RedDotIsT = Form_Conversion(requestJsonData.ToJson());
        // Logs the posted text before sending; a reply goes to H_GetRedDotConfig.
        Debug.Log("红点请求<color=red>" + RedDotIsT + "</color>");
        CoroutineManager.DoCoroutine(HTTP_POST(GetRedDot, RedDotIsT));
    }

    //GetBarrageConfig 「/ques/api/v1/barrage」
    public void GetBarrageData()
    {
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string BarrageIsT = Form_Conversion(requestJsonData.ToJson());
        // Logs the posted text before sending; a reply goes to H_GetBarrageConfig.
        Debug.Log("弹幕<color=red>" + BarrageIsT + "</color>");
        CoroutineManager.DoCoroutine(HTTP_POST(GetBarrage, BarrageIsT));
    }

    //保存数据
    //"/landing/saveData"
    public void Save_Data()
    {
        // Common fields only; the reply is matched in DispatchInfo but raises no event.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string SaveDataIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(HTTP_POST(SaveData, SaveDataIsT));
    }

    //reward config
    //"/mission/api/v1/reward/config"
    public void Reward_Config(string missionId, string quesCount = "", string quesResult = "")
    {
        // Adds missionId, plus quesCount and quesResult only when they are non-empty, as
        // Pro_Submit does. It does not touch whosendSum or Ecpm. A reply goes to M_Reward_Config.
        JsonData requestJsonData = new JsonData();
        requestJsonData["channel"] = UnityToJava.GetInstance().GetChannel();
        requestJsonData["device_id"] = SystemInfo.deviceUniqueIdentifier;
        requestJsonData["package_name"] = this.Packe_Name;
        requestJsonData["timestamp"] = TimeFormatTools.GetTimestampForNetManager(2);
        requestJsonData["version_code"] = this.Version_Code;
        requestJsonData["platform"] = "a";
        requestJsonData["userId"] = MPlayerDataManager.GetInstance().UserID;
        requestJsonData["missionId"] = missionId;
        if(quesCount != "") {
            requestJsonData["quesCount"] = quesCount;
        }
        if (quesResult != "") {
            requestJsonData["quesResult"] = quesResult;
        }
        string bodyIsT = Form_Conversion(requestJsonData.ToJson());
        //生成sign
        string sign_mess = "channel=" + requestJsonData["channel"].ToString() + "&" + "package_name=" + requestJsonData["package_name"].ToString() + "&" + "device_id" + requestJsonData["device_id"].ToString() + "&" + "timestamp" + requestJsonData["timestamp"].ToString() + "&" + "body=" + bodyIsT.ToString();
        requestJsonData["sign"] = AMD5.GetInstance().GetMD5Hash(AMD5.GetInstance().CreatorMd5(), sign_mess);
        string RewardConfigIsT = Form_Conversion(requestJsonData.ToJson());
        CoroutineManager.DoCoroutine(HTTP_POST(RewardConfig, RewardConfigIsT));
    }

    public string Form_Conversion(string begin)
    {
        // Only an escape's own backslash counts: one that is itself escaped (\\u...) is text.
        return new Regex(@"(?i)(?<!\\)((?:\\\\)*)\\[uU]([0-9a-f]{4})").Replace(begin, m => m.Groups[1].Value + ((char)Convert.ToInt32(m.Groups[2].Value, 16)).ToString());
    }

    /// <summary>
    /// Broadcasts the reply text to the MEventControl event for apiUrl. Paths are compared by
    /// string value against the fields above. A path that matches none of them, or one that matches
    /// AnswerFinish, Popup or SaveData, raises no event.
    /// </summary>
    private void DispatchInfo(string apiUrl, String serveBackInfo)
    {
        // HTTP_POST passes the download handler's text; a null reply stops here with no event.
        if (serveBackInfo == null)
        {
            return;
        }
        else if (apiUrl == "")
        {
            // An empty path goes to MApiBack_One. None of the request methods here post with an
            // empty path.
            MEventControl.MApiBack_One.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == register)
        {
            MEventControl.MRegiset.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == bind)
        {
            // bindStatu is read now, when the reply arrives, and not from the time the request was
            // sent.
            if(this.bindStatu == 0) {
                MEventControl.MBind.BroadCastEvent(serveBackInfo);
            }
            else {
                MEventControl.MBindTwo.BroadCastEvent(serveBackInfo);
            }
        }
        else if (apiUrl == unBind)
        {
            MEventControl.MUnBind.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == page)
        {
            MEventControl.MPage.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == AnswerInfo)
        {
            MEventControl.MAnswerInfo.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == AnswerFinish)
        {
        }
        else if (apiUrl == consecutive)
        {
            MEventControl.MConsecutive.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == submit)
        {
            // whosendSum holds the value HTTP_POST restored from this request's send time.
            // Pro_Submit sets it to its whoSend argument and GetTaskMoney sets it to "Task"; any
            // other value, including the initial empty string, goes to MsubmitNew.
            if (whosendSum == SendAdName.xinren || whosendSum == SendAdName.LianDui) {
                MEventControl.Msubmit.BroadCastEvent(serveBackInfo);
            } else if (whosendSum == "Task") {
                MEventControl.H_GetTaskMoney.BroadCastEvent(serveBackInfo);
            } else {
                MEventControl.MsubmitNew.BroadCastEvent(serveBackInfo);
            }
            
        }
        else if (apiUrl == WithDrawList)
        {
            MEventControl.MWithDrawList.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == WithDrawGetInfo)
        {
            MEventControl.MWithDrawGetInfo.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == GetMyMoneyNew)
        {
            MEventControl.H_GetTheMoney.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == logout)
        {
            MEventControl.MLogout.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == VideoFinish)
        {
            // teShuchuLi holds the mission id of the Video_Finish call this reply belongs to, as
            // restored by HTTP_POST.
            if (teShuchuLi == "question_relive" || teShuchuLi == "question_tip") {
                MEventControl.MVideoFinishTeShu.BroadCastEvent(serveBackInfo);
            } else {
                MEventControl.MVideoFinish.BroadCastEvent(serveBackInfo);
            }
        }
        else if (apiUrl == ChatNews)
        {
            MEventControl.MChatNews.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == ChatChat)
        {
            MEventControl.MChatChat.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == Popup) {
        }
        else if (apiUrl == SaveData) {
        }
        else if (apiUrl == OpenGameModel)
        {
            MEventControl.H_OpenGame.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == ScholarshipModel)
        {
            // A reply from the scholarship list request.
            MEventControl.H_ScholarshipModel.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == SignInSave)
        {
            MEventControl.H_SignInSave.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == SignInPhone)
        {
            MEventControl.H_SignInPhone.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == ScholarshipMoney)
        {
            // The scholarship receive reply shares the H_SignIn naming but is a distinct event
            // from H_SignInSave.
            MEventControl.H_SignInSaveMoney.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == RewardConfig) {
            MEventControl.M_Reward_Config.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == TaskConfig)
        {
            MEventControl.H_TaskConfig.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == MNetManager.Lottery) {
            // Lottery, LotteryOkay and GetMyMoney are const and so static, which is why they are
            // qualified with the class name here; the comparison is the same value check as for
            // the instance fields.
            MEventControl.H_LotteryConfig.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == MNetManager.LotteryOkay) {
            MEventControl.H_LotteryOkay.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == MyInfo)
        {
            MEventControl.H_GetMyInter_Config.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == MNetManager.GetMyMoney)
        {
            MEventControl.H_GetMyMoney_Config.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == GetRedDot)
        {
            MEventControl.H_GetRedDotConfig.BroadCastEvent(serveBackInfo);
        }
        else if (apiUrl == GetBarrage) {
            // The last mapped path; any reply after this chain has found no match and is dropped
            // without an event.
            MEventControl.H_GetBarrageConfig.BroadCastEvent(serveBackInfo);
        }
    }
}
