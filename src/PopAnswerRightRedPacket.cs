/*
 * Pop-up that offers a red-packet reward from one of several sources: a correct answer, the
 * floating packet, online, windfall and chat. OnSetRedPacketView must be called first. It sets the
 * title, the buttons, the ad tag in SendAdNameT, the tracking scene id and the two mission ids.
 * The normal button submits MissionId at once through Pro_Submit. The video button stores
 * Video_MissionId in UpMid and shows an ad; an ad-finish event then calls Video_Finish. The
 * MVideoFinish reply submits the reward, and the MsubmitNew reply swaps bg for RewardView. Those
 * events are broadcast globally, so every handler first checks that this popup is active.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class PopAnswerRightRedPacket : MonoBehaviour
{
    /// <summary>
    /// One of these sprites goes onto OpenBtnSp depending on MGameManager.videoSHow. SetNativeSize
    /// then resizes the button to fit it.
    /// </summary>
    public Sprite AOpenSp, BOpenSp;

    public Image TitleImg;
    /// <summary>
    /// 组队红包
    /// </summary>
    public Sprite VxImg;
    public Sprite RightSp, WindFallSp, OnLineSp, SuspendSp, ChatSp;
    /// <summary>
    /// A按钮
    /// </summary>
    public GameObject OpenBtnSp;
    /// <summary>
    /// B按钮
    /// </summary>
    public GameObject ViedoBtnSp;

    /// <summary>
    /// DJSText shows the close-button countdown and is cleared when the countdown reaches zero.
    /// </summary>
    public Text BoundsText, DJSText;

    public Text ShowText;

    public Text ShowTextTwo;

    public GameObject BtnFather;

    public GameObject BtnFatherNew;

    /// <summary>
    /// Seconds left before closeBtn appears. OnEnable resets it to 3.
    /// </summary>
    int second = 3;

    private float time;

    /// <summary>
    /// Only the OnLineT and WindFallT setups turn this on, so the countdown runs only for those.
    /// </summary>
    private bool canStart = false;

    public GameObject closeBtn;

    public GameObject bg;
    /// <summary>
    /// Shown in place of bg once a submission succeeds, and filled by a PopUserReward component.
    /// </summary>
    public GameObject RewardView;
    /// <summary>
    /// Mission id of the path the user chose. SendReqToGetReward refuses to submit while it is
    /// empty.
    /// </summary>
    string UpMid = "";
    string MissionId = "";
    string Video_MissionId = "";
    string Bonus = "";
    string Cost = "";
    string Ecpm = "";
    /// <summary>
    /// Per-type scene id passed to ReportAdSceneShow and ReportAdRewardClick. An unrecognised
    /// packet type keeps the previous value.
    /// </summary>
    private string webEyePoit = "";
    /// <summary>
    /// Ad/reward tag for Pro_Submit and OnShowJiAD. It becomes "QiTa" for packet types that no
    /// branch handles.
    /// </summary>
    private string SendAdNameT = "";
    /// <summary>
    /// Five different ad-finish events share XuanFuVideoFinishCallBack, so any of those ads
    /// finishing triggers the same Video_Finish call.
    /// </summary>
    void Start()
    {
        MEventControl.MVideoFinish.Subscribe(VideoFinishCallBack);

        MEventControl.MXuanFuHongBaoVideoFinsh.Subscribe(XuanFuVideoFinishCallBack);

        MEventControl.MDaDuiHongBaoVideoFinsh.Subscribe(XuanFuVideoFinishCallBack);

        MEventControl.MZaiXianHongBaoVideoFinsh.Subscribe(XuanFuVideoFinishCallBack);

        MEventControl.MTianJiangHongBaoVideoFinsh.Subscribe(XuanFuVideoFinishCallBack);

        MEventControl.MHongBaoQunVideoFinsh.Subscribe(XuanFuVideoFinishCallBack);

        MEventControl.MsubmitNew.Subscribe(UserRewardCallBack);
    }

    private void UserRewardCallBack(string obj)
    {
        // Every instance subscribed to MsubmitNew receives each reply, so an inactive popup must
        // ignore it.
        if (!gameObject.activeSelf)
        {
            Debug.Log("mmmmmmm自身wei激活不处理就行");
            return;
        }
        if (!string.IsNullOrEmpty(obj))
        {
            RootObject up = JsonMapper.ToObject<RootObject>(obj);
            // A code of 0 means success. Any other code shows the server's msg and leaves the
            // popup as it is.
            if (up.code == 0)
            {
                if (bg)
                {
                    Debug.Log("mmmmmm新的奖励回调---111111");
                    bg.SetActive(false);
                }
                if (RewardView)
                {
                    Debug.Log("mmmmmm新的奖励回调---1122222");
                    RewardView.SetActive(true);
                    // The first success adds PopUserReward to RewardView, and later successes
                    // reuse that component.
                    if (RewardView.GetComponent<PopUserReward>() == null)
                    {
                        RewardView.AddComponent<PopUserReward>().OnSetUserRewardPage(up.data);
                        Debug.Log("mmmmmm新的奖励回调---13333311");
                    }
                    else
                    {
                        Debug.Log("mmmmmm新的奖励回调---155555551");
                        RewardView.GetComponent<PopUserReward>().OnSetUserRewardPage(up.data);
                    }
                }
            }
            else
            {
                GTips._instance.ShowInfo(up.msg);
            }
        }
    }

    private void XuanFuVideoFinishCallBack()
    {
        if (gameObject.activeSelf)
        {
            // WhoSendRequestToGetReward is shared player state set before the ad. The chat packet
            // group also needs CurrentGroupId for Video_Finish.
            if (MPlayerDataManager.GetInstance().WhoSendRequestToGetReward == SendAdName.HonbBaoQun)
            {
                MNetManager.GetInstance().Video_Finish(UpMid, MPlayerDataManager.GetInstance().CurrentGroupId);
            }
            else
            {
                MNetManager.GetInstance().Video_Finish(UpMid);
            }

        }
    }

    /// <summary>
    /// 看完视频回调
    /// </summary>
    /// <param name="obj"></param>
    private void VideoFinishCallBack(string obj)
    {
        if (!gameObject.activeSelf)
        {
            Debug.Log("mmmmmm看未激活不处理: return");
            return;
        }

        if (!string.IsNullOrEmpty(obj))
        {
            RootObject up = JsonMapper.ToObject<RootObject>(obj);
            // Any tips from the server are shown first, then the reward is claimed. The claim's
            // reply arrives later through MsubmitNew and UserRewardCallBack.
            if (up.code == 0)
            {
                if (up.data.tips != null && up.data.tips != string.Empty)
                {
                    GTips._instance.ShowInfo(up.data.tips);
                }
                SendReqToGetReward();
            }
            else
            {
                GTips._instance.ShowInfo(up.msg);
            }
        }
    }

    /// <summary>
    /// 请求领取奖励
    /// </summary>
    void SendReqToGetReward()
    {
        // An empty UpMid means no mission id was chosen, or the chosen id was itself empty. The
        // popup then shows a tip and closes instead of submitting.
        if (UpMid == "")
        {
            GTips._instance.ShowInfo("长时间未操作,请重新进入游戏");
            MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
            return;
        }
        MNetManager.GetInstance().Pro_Submit(SendAdNameT, UpMid);
    }

    /// <summary>
    /// 正常奖励领取
    /// </summary>
    public void Btn_OnNormalReward()
    {
        // Normal path: no ad, so the submission goes out immediately with the plain mission id.
        UpMid = MissionId;
        SendReqToGetReward();
    }

    /// <summary>
    /// 看视频领取翻倍奖励领取
    /// </summary>
    public void Btn_OnLookVideoReward()
    {
        // Order matters. UpMid and the shared tag must be set before the ad starts, because the
        // ad-finish handler reads both to call Video_Finish.
        EmbedSdk.Api.Embed.Instance.ReportAdRewardClick(webEyePoit);
        UpMid = Video_MissionId;
        MPlayerDataManager.GetInstance().WhoSendRequestToGetReward = SendAdNameT;
        MADManager._instance.OnShowJiAD(SendAdNameT);
    }

    /// <summary>
    /// 更新疲劳提示
    /// </summary>
    private void UpdateTips(string obj)
    {
        // Only a non-zero code is reported, through its msg; success does nothing.
        if (!string.IsNullOrEmpty(obj))
        {
            RootObject up = JsonMapper.ToObject<RootObject>(obj);
            if (up.code != 0)
            {
                GTips._instance.ShowInfo(up.msg);
            }
        }
    }

    void Update()
    {
        // Example: with canStart true, each full second of accumulated deltaTime counts second
        // down 3→2→1→0. At 0 the close button appears and the text clears. Resetting time to 0
        // discards any time past the one-second mark.
        if (canStart)
        {
            time += Time.deltaTime;
            if (time >= 1)
            {
                time = 0;
                second -= 1;
                DJSText.text = second.ToString();
                if (second <= 0)
                {
                    closeBtn.SetActive(true);
                    DJSText.text = "";
                }
            }
        }
    }

    /// <summary>
    /// Remembered so OnBtnClose can tell whether this was a windfall packet.
    /// </summary>
    private ReadPacketType readType;

    private void OnEnable()
    {
        // Runs each time the object is enabled. It hides the close button and restarts the
        // countdown state from 3, plays sound 4 and shows bg again, because a successful claim
        // hides bg.
        second = 3;
        time = 0;
        DJSText.text = "";
        closeBtn.SetActive(false);
        MAudioManager.GetInstance().PlaySound(4);
        bg.SetActive(true);
    }

    /// <summary>
    /// Waits one second, then asks MADManager for OnShowChaPin.
    /// </summary>
    IEnumerator showCHaPin()
    {
        yield return new WaitForSeconds(1f);
        MADManager._instance.OnShowChaPin();
    }

    /// <summary>
    /// true shows close, open and BtnFather and hides the video button; false does the reverse.
    /// </summary>
    void OnSetBtn(bool show)
    {
        closeBtn.SetActive(show);
        OpenBtnSp.SetActive(show);
        ViedoBtnSp.SetActive(!show);
        BtnFather.SetActive(show);
    }

    /// <summary>
    /// 设置显示
    /// </summary>
    public void OnSetRedPacketView(string Mid, string VideoMid, string bonus = "", string cost = "", string ecpm = "", ReadPacketType readPacketType = ReadPacketType.AnswerRightT)
    {
        readType = readPacketType;
        // With videoSHow true, BtnFather is used and the bonus is shown. For example, bonus "50"
        // gives "+50" followed by the smaller "红包券" unit. Otherwise BtnFatherNew is used with the
        // BOpenSp sprite.
        if (readPacketType == ReadPacketType.AnswerRightT)
        {
            webEyePoit = "4513246076587491531";
            canStart = false;
            TitleImg.sprite = RightSp;
            ShowText.gameObject.SetActive(true);
            ShowTextTwo.gameObject.SetActive(false);
            // OnSetBtn shows closeBtn, but the next line hides it again. With canStart false, the
            // countdown does not reveal it either.
            OnSetBtn(true);
            closeBtn.SetActive(false);
            MPlayerDataManager.GetInstance().WhoSendRequestToGetReward = SendAdName.HuiDaZhengQue;
            SendAdNameT = SendAdName.HuiDaZhengQue;
            if (MGameManager.videoSHow)
            {
                BtnFather.SetActive(true);
                BtnFatherNew.SetActive(false);
                BoundsText.text = "+" + bonus + "<size=31>红包券</size>";
                OpenBtnSp.GetComponent<Image>().sprite = AOpenSp;
                OpenBtnSp.GetComponent<Image>().SetNativeSize();
            }
            else
            {
                BtnFather.SetActive(false);
                BtnFatherNew.SetActive(true);
                BoundsText.text = "";
                OpenBtnSp.GetComponent<Image>().sprite = BOpenSp;
                OpenBtnSp.GetComponent<Image>().SetNativeSize();
            }
        }
        else if (readPacketType == ReadPacketType.SusppendT)//悬浮红包
        {
            webEyePoit = "12397755601866940494";
            canStart = false;
            TitleImg.sprite = SuspendSp;
            ShowText.gameObject.SetActive(true);
            ShowTextTwo.gameObject.SetActive(false);
            OnSetBtn(true);
            closeBtn.SetActive(false);
            MPlayerDataManager.GetInstance().WhoSendRequestToGetReward = SendAdName.XuanFuHongBao;
            SendAdNameT = SendAdName.XuanFuHongBao;
            // The BtnFather and BtnFatherNew choice here is the reverse of the correct-answer case
            // for the same videoSHow value.
            if (MGameManager.videoSHow)
            {
                BtnFather.SetActive(false);
                BtnFatherNew.SetActive(true);
                BoundsText.text = "+" + bonus + "<size=31>红包券</size>";
                OpenBtnSp.GetComponent<Image>().sprite = AOpenSp;
                OpenBtnSp.GetComponent<Image>().SetNativeSize();
            }
            else
            {
                BtnFather.SetActive(true);
                BtnFatherNew.SetActive(false);
                BoundsText.text = "";
                OpenBtnSp.GetComponent<Image>().sprite = BOpenSp;
                OpenBtnSp.GetComponent<Image>().SetNativeSize();
            }
        }
        else if (readPacketType == ReadPacketType.OnLineT)
        {
            webEyePoit = "1278176137233218150";
            canStart = true;
            TitleImg.sprite = OnLineSp;
            ShowText.gameObject.SetActive(false);
            ShowTextTwo.gameObject.SetActive(true);
            OnSetBtn(false);
            SendAdNameT = SendAdName.ZaiXianHongBao;
        }
        else if (readPacketType == ReadPacketType.WindFallT)
        {
            webEyePoit = "6322438352675955942";
            canStart = true;
            TitleImg.sprite = WindFallSp;
            ShowText.gameObject.SetActive(false);
            ShowTextTwo.gameObject.SetActive(true);
            OnSetBtn(false);
            SendAdNameT = SendAdName.TianJiangHongBao;
        }
        else if (readPacketType == ReadPacketType.ChatT)
        {
            webEyePoit = "14213824483217842823";
            canStart = false;
            TitleImg.sprite = ChatSp;
            ShowText.gameObject.SetActive(false);
            ShowTextTwo.gameObject.SetActive(true);
            closeBtn.SetActive(true);
            OpenBtnSp.SetActive(false);
            ViedoBtnSp.SetActive(true);
            BtnFather.SetActive(false);
            SendAdNameT = SendAdName.HonbBaoQun;
        }
        else
        {
            SendAdNameT = "QiTa";
        }

        // Stored for every type, including the unrecognised ones, after the branch has configured
        // the view.
        MissionId = Mid;
        Video_MissionId = VideoMid;
        Bonus = bonus;
        Cost = cost;
        Ecpm = ecpm;

        // Reports the scene with whichever webEyePoit the branch set, or the previous one.
        EmbedSdk.Api.Embed.Instance.ReportAdSceneShow(webEyePoit);
    }

    public void OnBtnClose()
    {
        // Closes the popup. A windfall packet also calls Pop_up, and every type then calls
        // OnShowQuanPin.
        MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
        if (readType == ReadPacketType.WindFallT)
        {
            MNetManager.GetInstance().Pop_up();
        }
        MADManager._instance.OnShowQuanPin();
    }

}
