/*
 * Popup shown after a correct answer: InitView fills it from a reward JSON, and its buttons claim
 * the reward either plainly or through an ad. Start subscribes three event handlers that stay
 * attached while the popup is hidden, so each one returns early unless this object is active. The
 * claim paths record in submitStatus whether an extra reward is pending. RewardCallBack reads that
 * flag when MsubmitNew delivers its JSON, and uses it to choose the follow-up popup. The
 * PlayerPrefs key isSHowAdOver is set to 1 by InitView and back to 0 by RewardCallBack.
 */
using System;
using LitJson;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using EmbedSdk.Api;
public class PopProAnswerRight : MonoBehaviour
{
    public GameObject NormalBg;
    public GameObject RewardBg;

    public Text TopMoneyText;
    public Text TopTipsText;
    public Image TitleImg;
    public Sprite NormalTitleImg;
    public Sprite LevelUpTitleImg;
    public Text MiddleMoneyText;
    public Button BtnImg;
    public Sprite BtnNormal;
    public Sprite BtnBiDe;
    public Text ButtonTips;
    public Text tipsText;
    public Slider TopSlider;
    public Text TopprogressText;
    public Text TopprogressTargetText;
    public Slider BottomSlider;
    public Text BottomLvText;
    public Text BottomprogressText;
    public Text NextLeve;
    public Text extTipss;
    public Text TwoText;


    float time;
    bool canTouch;
    /// <summary>
    /// Written by NormaolGetReward as 0 and by ADDoubleGetReward and ProDaDuiVideoCallBack as 1; it
    /// must hold the right value before the reward event arrives, since RewardCallBack branches on
    /// it.
    /// </summary>
    int submitStatus;//0-没额外奖励但Pop领取 1-通过次数/Pop 发起视频/Pop 零花钱Pop
    void Start()
    {
        //注册视频播放完毕
        MEventControl.MVideoFinish.Subscribe(GetRewardByOverAdOver);
        MEventControl.MProDaDuiVideoFinsh.Subscribe(ProDaDuiVideoCallBack);
        //答对奖励回调
        MEventControl.MsubmitNew.Subscribe(RewardCallBack);
        //按钮一直抖动
        BtnImg.transform
             .DOScale(1.1f,0.5f)
             .SetLoops(12,LoopType.Yoyo)
             .SetEase(Ease.InOutQuad)
             .ChangeStartValue(1,0.5f)
             .onComplete = () => {
                 // Twelve Yoyo loops of 0.5 s make six grow-and-shrink pulses over 6 s; the
                 // completion callback then asks DOTween to restart the tweens on the button
                 // transform.
                 BtnImg.transform.DORestart(true);
             };
    }

    private void OnEnable() {
        // Runs on every activation, so the ad scene is reported once per display of the popup.
        Embed.Instance.ReportAdSceneShow("YOUR_AD_SCENE_ID");
    }

    /// <summary>
    /// Marks the extra-reward path so the later RewardCallBack opens the extra-reward popups, then
    /// reports the finished video through Video_Finish.
    /// </summary>
    void ProDaDuiVideoCallBack()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        submitStatus=1;//通知有额外奖励
        MNetManager.GetInstance().Video_Finish("answer_correct_reward", "", "", "", "", "0",1);
    }

    /// <summary>
    /// Submits the answer reward under SendAdName.DaDui with fifth argument "2", the same value the
    /// non-Android branch of ADDoubleGetReward sends.
    /// </summary>
    private void GetRewardByOverAdOver(string obj)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        MNetManager.GetInstance().Pro_Submit(SendAdName.DaDui,"answer_correct_reward", MPlayerDataManager.GetInstance().EndLv, "1", "2", "0");
    }

    #region Button Event
    /// <summary>
    /// When MGameManager.isMustShowAD is set, the click is turned into the ad claim and the flag is
    /// cleared, so only one click is forced through an ad. Otherwise it submits with fifth argument
    /// "1" and submitStatus 0, which sends RewardCallBack into the no-extra-reward branch.
    /// </summary>
    public void NormaolGetReward()
    {
        //领取普通对答奖励
        MNetManager.GetInstance().Finish("1");
        Debug.Log("点下一题是否要看视频"+MGameManager.isMustShowAD);
        if (MGameManager.isMustShowAD)
        {
            //请求广告领取
            ADDoubleGetReward();
            MGameManager.isMustShowAD = false;
        }
        else
        {
            submitStatus=0;//通知无额外奖励，直接领取
            MNetManager.GetInstance().Pro_Submit(SendAdName.ProDaDui,"answer_correct_reward", MPlayerDataManager.GetInstance().EndLv, "1", "1", "0");
        }
    }
    /// <summary>
    /// WhoSendRequestToGetReward and submitStatus are set before anything is shown, because the
    /// reward comes back later through events. On Android the ad is requested from MADManager. On
    /// every other platform the claim is submitted at once with fifth argument "2".
    /// </summary>
    public void ADDoubleGetReward()
    {
        MNetManager.GetInstance().Finish("1");
        Embed.Instance.ReportAdRewardClick("YOUR_AD_SCENE_ID");
        //领取翻倍的对答奖励
        MPlayerDataManager.GetInstance().WhoSendRequestToGetReward = SendAdName.ProDaDui;
        submitStatus=1;//通知有额外奖励
        if (Application.platform == RuntimePlatform.Android)
        {
            MADManager._instance.OnShowJiAD(SendAdName.ProDaDui);
        }
        else
        {
            //直接调
            MNetManager.GetInstance().Pro_Submit(SendAdName.ProDaDui,"answer_correct_reward", MPlayerDataManager.GetInstance().EndLv, "1", "2", "0");
        }
    }
    #endregion

    #region Call Back
    //奖励领取的回调
    void RewardCallBack(string obj)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        Debug.Log("BiuBiuBiu 走了奖励领取回调");
        //关闭当前的PopProAnswerRight
        PlayerPrefs.SetInt("isSHowAdOver",0);
        // The popup is hidden and the flag cleared before the JSON is examined, so a null, empty
        // or failing response still closes it; an empty one does nothing more.
        MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);

        //广播显示对后续话框
        if(obj != null && obj != string.Empty)
        {

            RootObject roo = JsonMapper.ToObject<RootObject>(obj);
            //缓存等待显示对-、错-、零花钱对话框
            Singleton<Bcorrect_Model>.Ins.obj = obj;
            if (roo.code == 0)
            {
                Singleton<Bcorrect_Model>.Ins._HintOne = roo.data.rewardTips;//对、错弹窗都会使用
                Singleton<Bcorrect_Model>.Ins._Hint_Money = roo.data.coin_delta;//对、错弹窗都会使用
                Singleton<Bcorrect_Model>.Ins._Hint_Gold = roo.data.pinMoneyCashDelta;//对、错弹窗都会使用
                Singleton<Bcorrect_Model>.Ins._showPopUps = roo.data.showPopUps;
                Debug.Log("SJZS 提示string-->" + Singleton<Bcorrect_Model>.Ins._HintOne);
                Debug.Log("SJZS 金币数int-->" + Singleton<Bcorrect_Model>.Ins._Hint_Money);
                Debug.Log("SJZS 零花钱string-->" + Singleton<Bcorrect_Model>.Ins._Hint_Gold);

                // With submitStatus 0, a true showPopUps opens PoP_ABcorrect. A false one opens no
                // popup and broadcasts the events for the next question, the answer view refresh
                // and the correct-answer effect.
                if (submitStatus==0)//没额外奖励直接显示后面的窗口
                {

                    if (roo.data.showPopUps)
                    {
                        MUIViewManager.GetInstance().Show_UIView("PoP_ABcorrect"
                                                                 , UI_Enum.POP
                                                                 , UI_Effect_Enum.NORMAL)
                                                    .GetComponent<UIBase>()
                                                    .Init();
                    }
                    else
                    {
                        MEventControl.MRequestNextQuestion.BroadCastEvent();
                        MEventControl.MRequestAnswerViewInfo.BroadCastEvent();
                        MEventControl.MShowAnswerRightEffet.BroadCastEvent();

                    }
                }
                else
                {
                    //通过次数Or视频Or零花钱
                    if (roo.data.pinMoneyPop)
                    {
                        //展示零花钱进度
                        MPlayerDataManager.GetInstance().PinMoneyCash = roo.data.pinMoneyCash;
                        // On the extra-reward path the checks run pinMoneyPop first, then
                        // showPopUps, then the plain reward popup. Because the JSON passed here is
                        // non-empty, PopProPie.Init_View takes its balance from pinMoneyCash
                        // inside it rather than from the delta.
                        MUIViewManager.GetInstance()
                                      .Show_UIView("Pop_ProPie", UI_Enum.POP, UI_Effect_Enum.NORMAL)
                                      .GetComponent<PopProPie>().Init_View(roo.data.pinMoneyCashDelta, obj);
                    }
                    else
                    {
                        if (roo.data.showPopUps)
                        {
                            // userGroup exactly "A" opens PoP_Acorrect; any other value, null
                            // included, opens PoP_Bcorrect.
                            if(MPlayerDataManager.GetInstance().userGroup == "A") {
                                Debug.Log("BiuBiuBiu 看视频回来了，走A类");
                                MUIViewManager.GetInstance().Show_UIView("PoP_Acorrect"
                                                                         , UI_Enum.POP
                                                                         , UI_Effect_Enum.NORMAL)
                                                            .GetComponent<UIBase>()
                                                            .Init();
                            } else {
                                //走原B类
                                Debug.Log("BiuBiuBiu 看视频回来了，走B类");
                                MUIViewManager.GetInstance().Show_UIView("PoP_Bcorrect"
                                                                     , UI_Enum.POP
                                                                     , UI_Effect_Enum.NORMAL)
                                                            .GetComponent<UIBase>()
                                                            .Init();
                            }
                        }
                        else
                        {
                            // pinMoneyAnimation becomes PopProGetReward's showLhqDx flag, which
                            // decides whether MSuspendEffet is broadcast when that popup hides
                            // itself.
                            MUIViewManager.GetInstance().Show_UIView(UIViewName.ProGetReward
                                                                     , UI_Enum.POP
                                                                     , UI_Effect_Enum.NORMAL)
                                                            .GetComponent<PopProGetReward>()
                                                            .InitView(obj,roo.data.pinMoneyAnimation);
                        }
                    }
                }
            }
            else
            {
                // Only the server message is shown; the popup is already hidden and no follow-up
                // event fires.
                GTips._instance.ShowInfo(roo.msg);
                Debug.Log(roo.msg);
            }
        }
    }

    private int second = 3;
    #endregion
    /// <summary>
    /// Resets the backgrounds and sets isSHowAdOver to 1 on every call. A null or empty info leaves
    /// the texts from the previous display in place.
    /// </summary>
    public  void InitView(string info)
    {
        #region 刷新视图
        NormalBg.SetActive(true);
        RewardBg.SetActive(false);
        PlayerPrefs.SetInt("isSHowAdOver",1);
        if (info != null && info != string.Empty)
        {
            RootObject roo = JsonMapper.ToObject<RootObject>(info);
            if (roo.code == 0)
            {
                if (roo.data.userUpGrade)
                {
                    BottomSlider.gameObject.SetActive(true);
                    BottomSlider.value =1;
                    //升级
                    TitleImg.sprite = LevelUpTitleImg;
                    //升级信息
                    BottomLvText.text = "恭喜您升级,等级:<color=#FFF443>" + roo.data.userGrade + "</color>级";
                    // gradePercent is a fraction: "0.35" shows 35.00% on the bottom text and
                    // 65.00% still needed for the next level.
                    float p = (1f - float.Parse(roo.data.gradePercent))*100;
                    TopSlider.value = float.Parse(roo.data.gradePercent);
                    BottomprogressText.text = (float.Parse(roo.data.gradePercent) * 100f).ToString("f2") + "%";
                    NextLeve.text = "距离下一级还需完成:<color=#FFF443>" + p.ToString("f2") + "</color>%";
                }
                else
                {
                    BottomSlider.gameObject.SetActive(false);
                    TitleImg.sprite = NormalTitleImg;
                }
                // UserGoldNumber is in coins at 10000 per unit: 12345 coins shows "1.23元".
                TopMoneyText.text = (MPlayerDataManager.GetInstance().UserGoldNumber * 0.0001f).ToString("f2") + "元";//金币值
                TopTipsText.text = MPlayerDataManager.GetInstance().topTips;// 上方的提示
                extTipss.text = roo.data.extTips;
                if (MPlayerDataManager.GetInstance().IsNewUser)
                {
                    BtnImg.GetComponent<Image>().sprite = BtnBiDe;
                    ButtonTips.text = "必得";
                    tipsText.text = "";
                }
                else
                {
                    BtnImg.GetComponent<Image>().sprite = BtnNormal;
                    ButtonTips.text = "最高6倍";

                    if (roo.data.percent != null)
                    {
                        if (roo.data.antiAddictionTips != null && roo.data.antiAddictionTips != "")
                        {
                            // Example: consecutiveCount 3, percent "0.1" and consecutiveCoin 500
                            // give X3, 10.00% and 0.05. A non-empty antiAddictionTips goes on a
                            // second line at size 28.
                            tipsText.text = string.Format(
                                "连对<color=#FFF443>X{0} </color>加成<color=#FFF443>{1}% ({2}元)</color>\n<size=28>{3}</size>",
                                roo.data.consecutiveCount,
                                (float.Parse(roo.data.percent) * 100f).ToString("f2"),
                                (roo.data.consecutiveCoin * 0.0001f).ToString("f2"), roo.data.antiAddictionTips);
                        }
                        else {
                            tipsText.text = string.Format(
                                "连对<color=#FFF443>X{0} </color>加成<color=#FFF443>{1}% ({2}元)</color>",
                                roo.data.consecutiveCount,
                                (float.Parse(roo.data.percent) * 100f).ToString("f2"),
                                (roo.data.consecutiveCoin * 0.0001f).ToString("f2"));
                        }

                    }
                    else
                    {
                        tipsText.text = "";
                    }


                }
                TopprogressTargetText.text = MPlayerDataManager.GetInstance().nextLvTarget;
                // Gold in money units divided by nextLvTarget, capped at 1: 15000 coins against
                // target "3" gives 0.5 and "50.00%". This replaces any TopSlider value set in the
                // level-up branch.
                float a = (MPlayerDataManager.GetInstance().UserGoldNumber * 0.0001f) / float.Parse(MPlayerDataManager.GetInstance().nextLvTarget);
                    if (a>1)
                {
                    a = 1;
                }
                TopSlider.value = a;
                TopprogressText.text = (a * 100f).ToString("f2") + "%";
                MiddleMoneyText.text = "<size=100>+" + (roo.data.rewardCoin * 0.0001f).ToString("f2") + "</size>元";//额外奖励值（后端听懂了的话）
            }
            else
            {
                GTips._instance.ShowInfo(roo.msg);
            }
            #endregion
        }
    }
}
