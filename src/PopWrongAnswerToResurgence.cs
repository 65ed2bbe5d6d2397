/*
 * Popup shown after a wrong answer. Enabling it starts a three-second countdown, after which
 * `NextQuestion` may give up the question. `ReviveBtn` revives through a rewarded video on Android
 * and submits directly on other platforms. Both paths set `submitStatus` and end in a `Pro_Submit`
 * reply read by `RewardCallBack`. That method stores the reply for the tip popup and then either
 * moves to the next question or opens a reward popup. Handlers check `activeSelf` because their
 * events can arrive while the popup is hidden.
 */
using EmbedSdk.Api;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class PopWrongAnswerToResurgence : MonoBehaviour
{
    public Text MoneyText;
    public Text OneText;
    public Text TwoText;
    /// <summary>
    /// Countdown seconds left; `OnEnable` resets it to 3.
    /// </summary>
    private int second = 3;
    private float time = 0;
    /// <summary>
    /// Becomes true when the countdown reaches zero, which lets `NextQuestion` run.
    /// </summary>
    private bool canTouch = false;

    /// <summary>
    /// 0 after giving up and 1 after reviving; it selects the branch in `RewardCallBack`, and a
    /// field defaults to 0 before either button is used.
    /// </summary>
    private int submitStatus;
    void Start()
    {
        MEventControl.MVideoFinishTeShu.Subscribe(GetRewardByOverAdOver);
        MEventControl.MFuHuoVideoFinsh.Subscribe(ReviveVideoCallBack);
        MEventControl.MsubmitNew.Subscribe(RewardCallBack);
        
    }

    /// <summary>
    /// Android端广告播放完成后回调函数
    /// </summary>
    /// <param name="obj"></param>
    private void GetRewardByOverAdOver(string obj)
    {
        //防止该视频播放后，该界面处于未激活状态
        if(!gameObject.activeSelf)
        {
            return;
        }
        MNetManager.GetInstance().Pro_Submit(SendAdName.DaDui,"answer_correct_reward", MPlayerDataManager.GetInstance().EndLv, "3","1","0");
    }

    //领取奖励的回调，复活也一样
    private void RewardCallBack(string obj)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        // The popup is hidden before the reply is checked, so a failed reply still closes it.
        MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);

        if (obj != null && obj != string.Empty)
        {
            RootObject root = JsonMapper.ToObject<RootObject>(obj);
            if (root.code == 0)
            {
                // The tip popup that may follow (the pie's "make money" opens PoP_Bcorrect) reads
                // this reply, as it does after PopProAnswerRight's claim.
                Singleton<Bcorrect_Model>.Ins.obj = obj;
                Singleton<Bcorrect_Model>.Ins._HintOne = root.data.rewardTips;
                Singleton<Bcorrect_Model>.Ins._Hint_Money = root.data.coin_delta;
                Singleton<Bcorrect_Model>.Ins._Hint_Gold = root.data.pinMoneyCashDelta;
                Singleton<Bcorrect_Model>.Ins._showPopUps = root.data.showPopUps;
                // After giving up, the next question is loaded and the answer buttons are
                // re-enabled. After reviving, the reward shows in the pie popup when `pinMoneyPop`
                // is set, or in the reward popup otherwise.
                if (submitStatus == 0)
                {
                    MEventControl.MRequestNextQuestion.BroadCastEvent();
                    MEventControl.MRequestAnswerViewInfo.BroadCastEvent();
                    MEventControl.MShowAnswerRightEffet.BroadCastEvent();
                    MEventControl.MShowAnswerRightEffetButtonCanTouch.BroadCastEvent(true);
                }
                else
                {
                    if (root.data.pinMoneyPop)
                    {
                        MPlayerDataManager.GetInstance().PinMoneyCash = root.data.pinMoneyCash;
                        MUIViewManager.GetInstance().Show_UIView("Pop_ProPie", UI_Enum.POP, UI_Effect_Enum.NORMAL)
                            .GetComponent<PopProPie>().Init_View(root.data.pinMoneyCashDelta,obj);
                    }
                    else
                    {
                        MUIViewManager.GetInstance().Show_UIView(UIViewName.ProGetReward, UI_Enum.POP, UI_Effect_Enum.NORMAL)
                            .GetComponent<PopProGetReward>().InitView(obj,root.data.pinMoneyAnimation);
                    }
                   
                }
            }
            else
            {
                Debug.Log(root.msg);
                GTips._instance.ShowInfo(root.msg);
            }
        }
    }

    public void UpdateTips(string obj)
    {
        if (obj != null && obj != string.Empty)
        {
            RootObject root = JsonMapper.ToObject<RootObject>(obj);
            if (root.code == 0)
            {
                OneText.text = root.data.errorTips;
                // Example: a `rewardCoin` of 5000 displays "+0.50元", with the number in size 80.
                MoneyText.text = "<size=80>+"+(root.data.rewardCoin*0.0001f).ToString("f2")+"</size>元";
                
               
            }
            else
            {
                GTips._instance.ShowInfo(root.msg);
            }
        }
    }
    void Update()
    {
        // The countdown ticks once per whole second of accumulated time, and the leftover fraction
        // is dropped. From 3 the text shows 2, then 1, and at 0 the give-up message replaces the
        // number. The message is rewritten on every later tick.
        time += Time.deltaTime;
        if (time >= 1)
        {
            time = 0;
            second--;
            TwoText.text = second.ToString();
            if (second <= 0)
            {
                canTouch = true;
                TwoText.text = "放弃了,开始下一题";
              
            }
            
        }
        
    }

    private void OnEnable()
    {
        // Resets the countdown and touch gate each time the popup opens, plays a sound and reports
        // the ad scene shown.
        second = 3;
        time = 0;
        TwoText.text = "3";
        canTouch = false;
        MAudioManager.GetInstance().PlaySound(3);
        Embed.Instance.ReportAdSceneShow("AD_SCENE_ID_PLACEHOLDER");
    }

    /// <summary>
    /// Runs when the revive video finishes: it reports finish "3", re-enables the answer buttons
    /// and reports the video as finished.
    /// </summary>
    public void ReviveVideoCallBack()
    {
        MNetManager.GetInstance().Finish("3");
        MEventControl.MShowAnswerRightEffetButtonCanTouch.BroadCastEvent(true);
        MNetManager.GetInstance().Video_Finish("question_relive", "", "", "", "", "0",1);
    }
    public void ReviveBtn()
    {
            GTips._instance.ShowInfo("看视频复活恢复连胜");
            Embed.Instance.ReportAdRewardClick("AD_SCENE_ID_PLACEHOLDER");
            MPlayerDataManager.GetInstance().WhoSendRequestToGetReward = SendAdName.FuHuo;
            submitStatus = 1;
            // Off Android no ad is shown; finish "3" and the submit are sent at once, as if the
            // video had been watched.
            if (Application.platform == RuntimePlatform.Android)
            {
                MADManager._instance.OnShowJiAD(SendAdName.FuHuo);
            }
            else
            {
                MNetManager.GetInstance().Finish("3");
                MNetManager.GetInstance().Pro_Submit(SendAdName.DaDui,"answer_correct_reward", MPlayerDataManager.GetInstance().EndLv, "3","1","0");
            }
       
    }
    
    public void NextQuestion()
    {
        // Ignored until the countdown ends. It reports finish "2" and a failed end of play, then
        // submits with status "2".
        if (canTouch)
        {
            MNetManager.GetInstance().Finish("2");
            Embed.Instance.ReportEndPlay(MPlayerDataManager.GetInstance().EndLv, "fail",MGameManager.EndTimes);
            submitStatus = 0;
            MNetManager.GetInstance().Pro_Submit(SendAdName.DaDui,"answer_correct_reward", MPlayerDataManager.GetInstance().EndLv, "2","1","0");
        }
    }
}
