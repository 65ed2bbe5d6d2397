/*
 * Runs the game's ad components and the wait between rewarded videos from one persistent
 * GameObject, reached through the static _instance. Awake and Start subscribe handlers to
 * MEventControl events: MADInit attaches the ad components, MLoadingIsShow shows or hides the
 * loading overlay, MADInitDefaulOVer and MADDjs reset or advance the cooldown, and MVideoFinsh
 * hands a finished video to ADFinsh. OnShowJiAD stores the requesting source in
 * MPlayerDataManager, starts the cooldown and asks the rewarded component to play. ADFinsh later
 * reads that same source to choose which event to broadcast. Update and daojishi both advance the
 * cooldown counter JiLITimes.
 */
using System;
using UnityEngine;

public class MADManager : MonoBehaviour {
    public static MADManager _instance;

    private MADManager() { }

    /// <summary>
    /// Sets _instance and hides the overlay before any handler can run; DontDestroyOnLoad keeps
    /// these subscriptions and the attached ad components alive across scene loads.
    /// </summary>
    void Awake() {
        _instance = this;
        LoadingView.SetActive(false);
        DontDestroyOnLoad(this.gameObject);
        MEventControl.MADInit.AddEventHandler(new Action(InitAdNode));
        MEventControl.MLoadingIsShow.AddEventHandler(new Action<bool>(IsShowLoadingView));
        MEventControl.MADInitDefaulOVer.AddEventHandler(new Action(CallDownOver));
        MEventControl.MADDjs.AddEventHandler(new Action(daojishi));
    }

    #region

    /// <summary>
    /// Adds the whole seconds since the last rewarded request (clickTime) to the cooldown counter;
    /// e.g. with JiLITimes at 5 and 12.7 s since the click, the counter becomes 17, and Update ends
    /// the cooldown once it reaches JiLiScrrenGap.
    /// </summary>
    private void daojishi() {
        int a = GetSubSeconds(clickTime, System.DateTime.Now);
        Debug.Log("mmmmmm两者相差了几秒：" + a);
        JiLITimes += a;
        Debug.Log("mmmmmm两者新的间隔时间" + JiLITimes);
    }
    
    #endregion

    private void IsShowLoadingView(bool obj) {
        LoadingView.SetActive(obj);
    }

    /// <summary>
    /// Attaches each ad component only while its field is still null, so raising MADInit again adds
    /// no duplicates; OnShowKaiPing and OnShowJiAD use their fields unchecked and depend on this
    /// having run.
    /// </summary>
    private void InitAdNode() {
        Debug.Log("mmmmmmm生成广告节点");
        //启动页广告节点验证
        if (kaipingADQ == null) {
            this.gameObject.AddComponent<kaipingAD>();
            kaipingADQ = this.gameObject.GetComponent<kaipingAD>();
        }

        if (chapingADQ == null) {
            this.gameObject.AddComponent<chapingAD>();
            chapingADQ = this.gameObject.GetComponent<chapingAD>();
        }

        if (quanpingADQ == null) {
            this.gameObject.AddComponent<quanPingAd>();
            quanpingADQ = this.gameObject.GetComponent<quanPingAd>();
        }

        if (jiLiAdQ == null) {
            this.gameObject.AddComponent<jiLiAd>();
            jiLiAdQ = this.gameObject.GetComponent<jiLiAd>();
        }

        if (xinXiLiuADQ == null) {
            this.gameObject.AddComponent<yuanshengXinXiLiuAD>();
            xinXiLiuADQ = this.gameObject.GetComponent<yuanshengXinXiLiuAD>();
        }
    }

    void Start() {
        MEventControl.MVideoFinsh.AddEventHandler(new Action(ADFinsh));
    }


    //定义据激励广告可再次出现的时间
    public static float JiLiScrrenGap = 40;

    /// <summary>
    /// While a cooldown runs, frame time accumulates into JiLITimes; at JiLiScrrenGap (40 s by
    /// default) both counter and flag reset, allowing the next rewarded video.
    /// </summary>
    void Update() {
        //定义激励计时器
        if (JiLiCanTimeStart) {
            JiLITimes += Time.deltaTime;
            if (JiLITimes >= JiLiScrrenGap) {
                JiLITimes = 0;
                JiLiCanTimeStart = false;
            }
        }
    }

    private bool JiLiCanTimeStart = false;
    private float JiLITimes = 0;

    #region 广告节点

    private jiLiAd jiLiAdQ;
    private chapingAD chapingADQ;
    private quanPingAd quanpingADQ;
    private kaipingAD kaipingADQ;
    private yuanshengXinXiLiuAD xinXiLiuADQ;
    public GameObject LoadingView;

    /// <summary>
    /// Clears the cooldown so the next OnShowJiAD plays at once.
    /// </summary>
    private void CallDownOver() {
        JiLITimes = 0;
        JiLiCanTimeStart = false;
    }

    #endregion

    #region 计算秒数

    /// <summary>
    /// Returns the absolute difference in whole seconds, truncated: Duration makes argument order
    /// irrelevant, so 10:00:05 and 10:00:00 give 5 either way, and a 4.9 s gap gives 4.
    /// </summary>
    public int GetSubSeconds(DateTime startTimer, DateTime endTimer)
    {

        TimeSpan start = new TimeSpan(startTimer.Ticks);

        TimeSpan end = new TimeSpan(endTimer.Ticks);

        TimeSpan sub = end.Subtract(start).Duration();

        return  (int)sub.TotalSeconds;

    }

    #endregion
   
   #region 收取广告的委托请求

    private string EcmpCallBack = "";
    private string WhoShowAD = "";

    /// 根据请求来源分发视频播放完毕的奖励回调
    private void ADFinsh() {
        Debug.Log("mmmmmm走到了？ADFinsh" + MPlayerDataManager.GetInstance().WhoSendRequestToGetReward);

        // Each branch compares the source stored by OnShowJiAD with one SendAdName value and
        // broadcasts its event; a source matching none broadcasts nothing.
        if (MPlayerDataManager.GetInstance().WhoSendRequestToGetReward == SendAdName.TiShi) {
            MEventControl.MTiShiVideoFinsh.BroadCastEvent();
        }
        else if (MPlayerDataManager.GetInstance().WhoSendRequestToGetReward == SendAdName.LianDui) {
            MEventControl.MLianDuiVideoFinsh.BroadCastEvent();
        }
        else if (MPlayerDataManager.GetInstance().WhoSendRequestToGetReward == SendAdName.XuanFuHongBao) {
            MEventControl.MXuanFuHongBaoVideoFinsh.BroadCastEvent();
        }
        else if (MPlayerDataManager.GetInstance().WhoSendRequestToGetReward == SendAdName.HuiDaZhengQue) {
            MEventControl.MDaDuiHongBaoVideoFinsh.BroadCastEvent();
        }
        else if (MPlayerDataManager.GetInstance().WhoSendRequestToGetReward == SendAdName.ZaiXianHongBao) {
            MEventControl.MZaiXianHongBaoVideoFinsh.BroadCastEvent();
        }
        else if (MPlayerDataManager.GetInstance().WhoSendRequestToGetReward == SendAdName.TianJiangHongBao) {
            MEventControl.MTianJiangHongBaoVideoFinsh.BroadCastEvent();
        }
        else if (MPlayerDataManager.GetInstance().WhoSendRequestToGetReward == SendAdName.FuHuo) {
            MEventControl.MFuHuoVideoFinsh.BroadCastEvent();
        }
        else if (MPlayerDataManager.GetInstance().WhoSendRequestToGetReward == SendAdName.HonbBaoQun) {
            MEventControl.MHongBaoQunVideoFinsh.BroadCastEvent();
        }
        else if (MPlayerDataManager.GetInstance().WhoSendRequestToGetReward == SendAdName.JiangXUeJin) {
            MEventControl.H_JiangXueJin.BroadCastEvent();
        }
        else if (MPlayerDataManager.GetInstance().WhoSendRequestToGetReward == SendAdName.ProDaDui) {
            MEventControl.MProDaDuiVideoFinsh.BroadCastEvent();
        }
        else if (MPlayerDataManager.GetInstance().WhoSendRequestToGetReward == SendAdName.RenWuJiangli) {
            //显示任务奖励
            MEventControl.H_RenWuJIangLi.BroadCastEvent();
        }

    }

    int heheh = -1;
    DateTime clickTime;
    DateTime adOVerTime;
    DateTime jiezhiSHijian;
    int ssTIme;
    public string SelfAdUid = "00000000-0000-0000-0000-000000000000";
    
    //收小红点得激励广告
    public void OnShowJiAD(string whoToLook) {
        // Starts a video only when no cooldown runs; the source goes into MPlayerDataManager
        // because ADFinsh reads it there, and the cooldown is counted from the request, not from
        // the video's end.
        if (!JiLiCanTimeStart) {
            heheh++;
            clickTime = System.DateTime.Now;
            jiezhiSHijian = System.DateTime.Now.AddSeconds(JiLiScrrenGap);
            WhoShowAD = whoToLook;
            MPlayerDataManager.GetInstance().WhoSendRequestToGetReward = whoToLook;
            LoadingView.SetActive(true);
            UnityToJava.MakeToast("看视频即可获得奖励翻倍");
            JiLiCanTimeStart = true;
            jiLiAdQ.UserChoseToWatchAd();
        } else {
            //增加了确保JILITIME 大于间隔后 不弹出提示
            // Less than a second left counts as over: the cooldown starts afresh with this video.
            if (JiLiScrrenGap - JiLITimes < 1) {
                JiLITimes = 0;
                JiLiCanTimeStart = false;
                // The flag is now false, so this call takes the first branch and the recursion
                // goes only one level deep.
                OnShowJiAD(whoToLook);
                return;
            }

            // Shows the remaining wait rounded to whole seconds: with the gap at 40 and JiLITimes
            // at 30.4 the message reads 10.
            GTips._instance.ShowInfo("距离您看下次广告还差" + (JiLiScrrenGap - JiLITimes).ToString("f0") + "秒,请稍后再试");
        }
    }

    //停留一秒方便刷一刷数据
    void InvokeOneScencodShowChaPing() {
        if (chapingADQ == null) {
            this.gameObject.AddComponent<chapingAD>();
            chapingADQ = this.gameObject.GetComponent<chapingAD>();
            chapingADQ.ShowChaPingAD();
        } else {
            chapingADQ.ShowChaPingAD();
        }
    }

    //发出插屏的请求
    public void OnShowChaPin() {
        // Invoke finds the method by name after one second, so renaming
        // InvokeOneScencodShowChaPing without this string stops the interstitial without an error.
        Invoke("InvokeOneScencodShowChaPing", 1);
    }

    // 全屏
    public void OnShowQuanPin() {
        if (quanpingADQ == null) {
            this.gameObject.AddComponent<quanPingAd>();
            quanpingADQ = this.gameObject.GetComponent<quanPingAd>();
            quanpingADQ.ShowQuanPingAD();
        } else {
            quanpingADQ.ShowQuanPingAD();
        }
    }

    //开屏
    public void OnShowKaiPing() {
        // kaipingADQ is not null-checked here, so MADInit must have been raised first.
        kaipingADQ.AppStart();
    }

    //信息流
    public void OnSHowXInXILIu() {
        // A freshly created component is shown here, once, as the other ads are.
        if (xinXiLiuADQ == null) {
            this.gameObject.AddComponent<yuanshengXinXiLiuAD>();
            xinXiLiuADQ = this.gameObject.GetComponent<yuanshengXinXiLiuAD>();
            xinXiLiuADQ.ShowMixViewAd();
        } else {
            xinXiLiuADQ.ShowMixViewAd();
        }
    }

    #endregion
    
}
