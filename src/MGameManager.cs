/*
 * Runs the main quiz screen. It wires network reply events to handlers, shows each question on two
 * answer buttons, checks the tapped button against the stored correct option and asks the server
 * for the reward. Each JSON reply is then routed to the matching popup, shared model singleton or
 * window. Start subscribes the handlers and sends the first save, page, question and balance
 * requests. The page reply sets the balance, tips, floating red packets, pocket-money state and
 * the combo red packet; the question reply goes through ShowTopic. Answer buttons lock on an
 * accepted tap and unlock when the next slide-in ends, and the tweens and countdown coroutines
 * shared by the page and question handlers are killed or stopped before new ones start.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using EmbedSdk.Api;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class MGameManager : MonoBehaviour
{
    #region 变量
    public long _UpTime = -1;//上报题目开始时间
    public long _LogOutTime = -1;//上报题目结束时间
    public long _UpAndOutTimeInterval = -1;//上报题目时间间隔
    #region 答题主页面
    [Header("答题主页面")]
    public Image OneView;
    [Tooltip("主页余额的文本,用作效果显示")]
    public GameObject Money_EffectText;
    public GameObject RedPacketGroupMoney_EffectText;
    [Tooltip("主页显示题目的文本")]
    public Text Topic_Text;
    [Tooltip("主页A按钮物体")]
    public GameObject Button_ABtn;
    [Tooltip("主页B按钮物体")]
    public GameObject Button_BBtn;
    /// <summary>
    /// Answer button skins: normal, right, wrong, and gray for the option that ToChooseAgain rules
    /// out.
    /// </summary>
    public Sprite NormalSprite;
    public Sprite RightlSprite;
    public Sprite WronglSprite;
    public Sprite GraySprite;

    /// <summary>
    /// The three main pages in bottom-menu order. Index i here pairs with BottomBtn[i], so
    /// BottomBtn needs at least as many entries as this list.
    /// </summary>
    List<GameObject> MainView = new List<GameObject>();

    Text Button_AText;
    Text Button_BText;
    /// <summary>
    /// Resting spots of the two answer buttons, captured once in InitMainView.
    /// AandB_ButtonMoveEffect moves the buttons off to the right and slides them back to these
    /// spots.
    /// </summary>
    Vector3 Button_AV3;
    Vector3 Button_BV3;
    [Tooltip("新玩家进来强制点击")]
    public GameObject rectGuidanceControllerImage;
    public RectGuidanceController rectGuidanceController;
    [Tooltip("提现按钮的小手")]
    public GameObject Hand_AnimatorNode;
    [Tooltip("提现按钮的光")]
    public GameObject BtnLight_AnimatorNode;
    [Tooltip("在赚多少就可以提现多少")]
    public Text HintText;
    [Tooltip("当前题目数")]
    public Text CurrentTmText;
    [Tooltip("已答对题目数")]
    public Text CorrectCountTmText;
    [Tooltip("连对红包上方提示")]
    public Text ConsecutiveTipsText;
    [Tooltip("连对红包下方提示")]
    public Text ConsecutiveTipsDownText;
    [Tooltip("连对红包进度")]
    public Slider ConsecutiveRateSlider;
    #region 连对红包
    [Tooltip("连对红包")]
    public GameObject ComboNode;
    /// <summary>
    /// Label inside ComboNode. It shows either the red "current/target" progress or, once the combo
    /// packet is full, the mm:ss countdown.
    /// </summary>
    Text comBoneText;
    /// <summary>
    /// Looping shake of the combo red packet. It is kept so that later replies can Kill it before
    /// starting a new one, which stops the loops from stacking.
    /// </summary>
    Tween tComboNode;
    Vector3 tCPos;
    [Tooltip("悬浮红包父节点")]
    public GameObject SuspendFatherNode;
    public GameObject SuspendNode;
    #endregion
    #region 零花钱按钮
    [Tooltip("零花钱按钮")]
    public GameObject LhqBtn;
    [Tooltip("零花钱提示")]
    public Text LhqTips_Text;
    [Tooltip("零花钱倒计时")]
    public Text LhqDjs_Text;
    #endregion
    [Tooltip("loading")]
    public GameObject LoadingView;


    //当前正确选项索引
    int CurrentRightChoose = -1;
    //当前题目是否可点击
    bool CurrentCanChoose = true;
    //当前玩家点击的是哪个按钮
    int CurrentWhichButton = -1;

    //当前题目选项
    List<Optionals> OptionalsList = new List<Optionals>();

    /// <summary>
    /// Combo packet fill as sent by the server. A value of 1 or more switches to the
    /// shake-and-countdown display and lets Btn_LianDuiRedPacket open the lottery.
    /// </summary>
    float ConsecutiveRate;
    /// <summary>
    /// Mission id reported when the combo video finishes. A null from the server is stored as an
    /// empty string.
    /// </summary>
    string ConsecutiveMissionId = "";
    string ConsecutiveTips = "";
    /// <summary>
    /// Count taken from the question reply. ShowTopic uses it to set isMustShowAD and copies it to
    /// MPlayerDataManager, where GheTheMoney compares it with 5.
    /// </summary>
    int CorrectCount;
    /// <summary>
    /// Parsed from the reply's currentLevel string. It decides which levels show an interstitial.
    /// </summary>
    int CurrentLevel;
    #endregion

    #region 红包群主页面
    [Header("红包群主页面")]
    public Image TwoView;
    #endregion

    #region 我的主页面
    [Header("我的主页面")]
    public Image ThreeView;
    #endregion

    #region 底部菜单栏
    [Header("底部菜单栏")]
    public Image BottomMenu;
    public List<Button> BottomBtn;
    #endregion

    public GameObject aiteImg;
    float invaleTime = 90;

    #region B测需要
    public static int AorB_Face = 1; //1:A模式 2:B模式
    #endregion


    public Text dayTips;

    /// <summary>
    /// Latest daily-withdraw list from the page reply, passed to the daily withdraw popup by
    /// Btn_ShowEveryDayWithDraw.
    /// </summary>
    public List<DayWithdrawInfos> dayWithdrawInfos = new List<DayWithdrawInfos>();

    public static bool Game_IS_TEST = true;
    #endregion

    #region 生命周期
    /// <summary>
    /// Runs before Start. It turns off multi-touch, so only one finger is tracked, and calls
    /// GetInstance on each manager so they exist before Start uses them.
    /// </summary>
    private void Awake()
    {
        Input.multiTouchEnabled = false;
        MAudioManager.GetInstance();
        MNetManager.GetInstance();
        MPlayerDataManager.GetInstance();
        MUIViewManager.GetInstance();
        // Lets LitJson fill string fields from JSON integers. For example, a JSON 7 read into a
        // string field becomes "7".
        JsonMapper.RegisterImporter<int, string>(input => input.ToString());
    }

    void Start()
    {
        InitMainView();

        #region 功能事件注册
        // Every handler is subscribed before the Page and Info requests below are sent, so the
        // handlers are in place for the replies.
        MEventControl.MShowAnswerRightEffetButtonCanTouch.Subscribe(CanTouchNextButton);
        MEventControl.MToChooseAgain.Subscribe(ToChooseAgain);
        // Bottom-menu buttons and other callers switch pages through this event by passing the
        // page index.
        MEventControl.MShowAnswerView.Subscribe(ChangeMainShowView);
        MEventControl.MNewUserHint.Subscribe(NewUserHint);
        MEventControl.MPage.Subscribe(ToChangeAnswerPageData);
        MEventControl.MAnswerInfo.Subscribe(ToChangeAnswerMoudleInfo);
        MEventControl.MAnswerFinish.Subscribe(ToChangeAnswerFinish);
        MEventControl.MRequestNextQuestion.Subscribe(RequestAnswerQuestions);
        // GetTaskMoney broadcasts this event to refresh the answer page after some task rewards.
        MEventControl.MRequestAnswerViewInfo.Subscribe(RequestAnswerPageInfo);
        MEventControl.Msubmit.Subscribe(UserRewardCallBack);
        MEventControl.MTiShiVideoFinsh.Subscribe(TiShiVideoFinish);
        MEventControl.MLianDuiVideoFinsh.Subscribe(LianDuiVideoFinish);
        MEventControl.MVideoFinishTeShu.Subscribe(VideoFinishCallBack);


        MNetManager.GetInstance().Save_Data();//调页面console保存信息接口
        MNetManager.GetInstance().Page();//加载答题页面信息
        MNetManager.GetInstance().Info();//加载答题详细信息


        MEventControl.H_OpenGame.Subscribe(OpenGame_GetModel);              //启动游戏
        MEventControl.H_ScholarshipModel.Subscribe(Scholarship_GetModel);    //奖学金功能
        MEventControl.H_SignInPhone.Subscribe(SignInPhone_GetModel);        //通过日期签到
        MEventControl.H_SignInSave.Subscribe(SignInSave_GetModel);          //保存签到领取
        MEventControl.H_SignInSaveMoney.Subscribe(Money_GetModel);          //保存签到领取后的金额
        MEventControl.H_TaskConfig.Subscribe(Task_GetModel);                //获取任务配置
        MEventControl.H_LotteryConfig.Subscribe(Lottery_GetModel);          //获取抽奖配置
        MEventControl.H_LotteryOkay.Subscribe(LotteryOkay_Model);           //完成抽奖
        MEventControl.H_GetTaskMoney.Subscribe(GetTaskMoney);               //完成任务，返回完成任务获得金额
        MEventControl.M_Reward_Config.Subscribe(Reward_ViewCallBack);       //获取答题奖励
        MEventControl.H_GetMyInter_Config.Subscribe(MyInfo_GetModel);       //获取我的界面
        MEventControl.H_GetMyMoney_Config.Subscribe(GetMyMoney_GetModel);   //获取提现余额列表
        MEventControl.H_GetTheMoney.Subscribe(GheTheMoney);                 //请求提现
        MEventControl.H_GetRedDotConfig.Subscribe(GetRedDotConfig);         //红点系统

        #endregion


        // Both full-screen windows are opened here, and ClouseAllWindows then closes every
        // full-screen window, so neither is left showing when Start ends.
        Singleton<UIManager>.Ins.OpenWindows(UINames.UI_My, UI_Layer._FullScreen, false);
        Singleton<UIManager>.Ins.OpenWindows(UINames.UI_Task, UI_Layer._FullScreen, false);


        MNetManager.GetInstance().Get_GetMoney_Config();


        Singleton<UIManager>.Ins.ClouseAllWindows(UI_Layer._FullScreen);


        // Sound setting stored as an int; it is 1 when the key was never saved.
        MAudioManager.GetInstance().SetVolue(PlayerPrefs.GetInt("yinXiaoKaiGuan", 1));

    }

    #region 时间部分
    /// <summary>
    /// Frame time collected toward the next whole second.
    /// </summary>
    float ti = 0;
    /// <summary>
    /// Whole seconds counted since ShowTopic last reset it; ReportEndPlay sends this count.
    /// </summary>
    public static int EndTimes = 0;
    #endregion

    #region 主界面时间判断
    /// <summary>
    /// Static copy of the page reply's videoShow flag.
    /// </summary>
    public static bool videoSHow = false;
    /// <summary>
    /// Static flag that ShowTopic raises when the correct count is one short of a multiple of 5.
    /// </summary>
    public static bool isMustShowAD = false;
    /// <summary>
    /// Handle of the combo packet countdown coroutine. At most one countdown runs because each
    /// start is preceded by StopCoroutine on this handle.
    /// </summary>
    Coroutine enumerable;
    /// <summary>
    /// Handle of the pocket-money countdown, stopped on every page reply.
    /// </summary>
    Coroutine DJs_enumerable;

    void Update()
    {
        #region 计时
        // ti is set back to 0 instead of having 1 taken off, so each count covers at least one
        // full second of frames.
        ti += Time.deltaTime;
        if (ti >= 1)
        {
            ti = 0;
            EndTimes++;
        }
        #endregion
    }
    #endregion

    #endregion

    #region 功能函数
    /// <summary>
    /// 初始化主界面
    /// </summary>
    void InitMainView()
    {
        // The views are added before the -999 call, so ChangeMainShowView can index them. The -999
        // call shows page 0 without sending a page request and without the early return for an
        // already-active view.
        MainView.Add(OneView.gameObject);
        MainView.Add(TwoView.gameObject);
        MainView.Add(ThreeView.gameObject);
        ChangeMainShowView(-999);

        // The answer labels and the resting positions are cached once. ShowTopic and
        // AandB_ButtonMoveEffect reuse them for every question.
        Button_AText = Button_ABtn.GetComponentInChildren<Text>();
        Button_BText = Button_BBtn.GetComponentInChildren<Text>();
        Button_AV3 = Button_ABtn.transform.localPosition;
        Button_BV3 = Button_BBtn.transform.localPosition;

        tCPos = ComboNode.transform.localPosition;

        // Guidance mask, withdraw hand and glow, the at-image and the loading view all start
        // hidden.
        rectGuidanceControllerImage.SetActive(false);
        Hand_AnimatorNode.SetActive(false);
        BtnLight_AnimatorNode.SetActive(false);
        aiteImg.SetActive(false);
        LoadingView.SetActive(false);

        // ComboNode needs a child named "Text". If it is missing, Find returns null and
        // GetComponent throws.
        comBoneText = ComboNode.transform.Find("Text").GetComponent<Text>();
    }

    /// <summary>
    /// 修改当前游戏主页面模块
    /// </summary>
    public void ChangeMainShowView(int idx)
    {
        // Sound 1 plays on every call, including the -999 call and taps on the page already shown.
        MAudioManager.GetInstance().PlaySound(1);

        //当玩家点击底部按钮切换到答题界面时刷新
        if (idx == 0 && idx != -999) //-999为初始化时，便于另外方法中使用更换主页方法
        {
            Debug.Log("刷新");
            // Page 0 refreshes the answer data even when it is already showing, because this
            // request comes before the early return below.
            RequestAnswerPageInfo();
        }

        if (idx == -999)
        {
            idx = 0;
        }
        else
        {
            // A tap on the page already shown goes no further. An idx outside 0..2 throws here.
            if (MainView[idx].activeSelf)
            {
                return;
            }
        }

        //开始修改点击后的样貌
        for (int i = 0; i < MainView.Count; i++)
        {
            // The chosen page is shown and its bottom button is scaled to 1.2. The other pages are
            // hidden and their buttons go back to scale 1.
            if (idx == i)
            {
                MainView[i].SetActive(true);
                BottomBtn[i].gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
            }
            else
            {
                MainView[i].SetActive(false);
                BottomBtn[i].gameObject.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        if (idx == 0)
        {
            // The interstitial is skipped only while ssssHend is still 0. On a new install that is
            // the -999 call during InitMainView, so later switches to page 0 show it.
            if (PlayerPrefs.GetInt("ssssHend", 0) != 0)
            {
                MADManager._instance.OnShowChaPin();
            }

            PlayerPrefs.SetInt("ssssHend", 1);
            // TheMbName records the current page. Pages 1 and 2 compare against it so they don't
            // fetch again when re-entered from the same page.
            Singleton<Model_Singleton>.Ins.TheMbName = "Manin";

        }
        if (idx == 1)
        {
            // Task config is fetched only when coming from another page. The task window opens in
            // Task_GetModel once the reply arrives.
            if (Singleton<Model_Singleton>.Ins.TheMbName != "TaskUI")
            {
                Singleton<UIManager>.Ins.ClouseAllWindows(UI_Layer._FullScreen);

                MNetManager.GetInstance().GetTaskConfig();
                Debug.Log("我执行了打开任务");

            }
            // Opening a page clears that page's red dot index.
            Singleton<RedDot_Singleton>.Ins.ClouseTheRedDot(1);
            Singleton<Model_Singleton>.Ins.TheMbName = "TaskUI";
        }
        if (idx == 2)
        {
            // The full-screen windows are closed before the fetch. MyInfo_GetModel reopens UI_My
            // when the info reply is handled.
            Singleton<UIManager>.Ins.ClouseAllWindows(UI_Layer._FullScreen);
            if (Singleton<Model_Singleton>.Ins.TheMbName != "MyMain")
            {
                Singleton<UIManager>.Ins.ClouseAllWindows(UI_Layer._FullScreen);
                MNetManager.GetInstance().Get_GetMoney_Config();
                MNetManager.GetInstance().GetMyInfo_Config();
                Debug.Log("我执行了打开我的");
            }
            Singleton<RedDot_Singleton>.Ins.ClouseTheRedDot(2);
            Singleton<Model_Singleton>.Ins.TheMbName = "MyMain";
        }


    }
    /// <summary>
    /// 新玩家提示  
    /// </summary>
    public void NewUserHint()
    {
        // Acts only for new users. It shows the hand on button A, plays its animation and points
        // the guidance mask at A; AorB_ButtonOnClick hides the hand and mask on the first accepted
        // tap.
        if (MPlayerDataManager.GetInstance().IsNewUser)
        {
            Button_ABtn.transform.Find("hand").gameObject.SetActive(true);
            Button_ABtn.GetComponentInChildren<Animation>().Play();

            MEventControl.MNewUserHint.Subscribe(NewUserHint).Release();

            rectGuidanceControllerImage.SetActive(true);
            rectGuidanceController.SetTarget(Button_ABtn.GetComponent<RectTransform>());


        }
    }

    public void Teee()
    {
        AandB_ButtonMoveEffect();
    }


    /// <summary>
    /// Static copy of the server's pocket-money open flag, refreshed on page replies while pocket
    /// money is enabled. It decides whether the pocket-money button opens the popup or only shows a
    /// tip.
    /// </summary>
    public static bool pinMoneyBtnStatus = false;
    /// <summary>
    /// 显示零花钱模板
    /// </summary>
    public void OnBtnSHowLHQModule()
    {
        if (pinMoneyBtnStatus)//如果零花钱可以打开
        {
            // The popup gets the stored pocket-money cash and an empty JSON string.
            MUIViewManager.GetInstance().Show_UIView("Pop_ProPie_LHQ", UI_Enum.POP, UI_Effect_Enum.NORMAL).GetComponent<PopProPie>().Init_View(MPlayerDataManager.GetInstance().PinMoneyCash, "");
        }
        else
        {
            GTips._instance.ShowInfo("看视频开启零花钱");
        }
    }

    List<FloatCoinListItem> FloatCoinList = new List<FloatCoinListItem>();
    /// <summary>
    /// Creates one floating red packet per entry and names them sp0, sp1 and so on. FCList must not
    /// be null, since Count is read at once.
    /// </summary>
    void XuanFuHongBaoSet(List<FloatCoinListItem> FCList)
    {

        //初始化悬浮红包列表信息
        for (int i = 0; i < FCList.Count; i++)
        {
            // A node is made only when its name is missing and the parent has fewer children than
            // entries. For example, with 3 entries and only sp0 present, sp1 and sp2 are created,
            // and the same call again creates nothing. Nodes already there keep the data they were
            // built with.
            if (SuspendFatherNode.transform.Find("sp" + i) == null && SuspendFatherNode.transform.childCount < FCList.Count)
            {
                GameObject gb = Instantiate(SuspendNode, SuspendFatherNode.transform);
                gb.name = "sp" + i;
                gb.GetComponent<SuspendRedPacket>().OnSetSuspend(FCList[i], SetSuspendPos(i));
            }
        }
    }

    /// <summary>
    /// 设置悬浮红包位置
    /// </summary>
    Vector3 SetSuspendPos(int index)
    {
        // The first three packets get fixed local spots. Index 3 and above go to a random point in
        // a 400 by 400 square centred on the parent, so their spots change between runs.
        Vector3 sP;
        if (index == 0)
        {
            sP = new Vector3(-200, 150, 0);
        }
        else if (index == 1)
        {
            sP = new Vector3(-50, 0, 0);
        }
        else if (index == 2)
        {
            sP = new Vector3(120, 100, 0);
        }
        else
        {
            sP = new Vector3(Random.Range(-200f, 200f), Random.Range(-200f, 200f), 0);
        }
        return sP;
    }
    #endregion


    #region 网络回调

    /// <summary>
    /// 请求奖励回调
    /// </summary>
    /// <param name="obj"></param>
    private void UserRewardCallBack(string obj)
    {
        // Empty replies are ignored, and LoadingView stays as it was.
        if (obj == null || obj == string.Empty)
        {
            return;
        }

        RootObject RootObj = JsonMapper.ToObject<RootObject>(obj);

        if (RootObj.code == 0)
        {
            // New users get the new-user reward popup, filled with current_coin once it is the
            // current UI, and the loading view is hidden.
            if (MPlayerDataManager.GetInstance().IsNewUser)
            {
                LoadingView.SetActive(false);
                MUIViewManager.GetInstance().Show_UIView(UIViewName.NewUserReward, UI_Enum.POP, UI_Effect_Enum.NORMAL);
                GameObject obj1 = MUIViewManager.GetInstance().Get_CurrentShowUI();
                if (obj1 != null)
                {
                    obj1.GetComponent<PopNewUserReward>().OnSetReward(RootObj.data.current_coin);
                }
            }
            else
            {
                // Returning users: the current popup is closed first, then the reward page is
                // shown with the reply data.
                MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
                MUIViewManager.GetInstance().Show_UIView(UIViewName.UserRewardPage, UI_Enum.POP, UI_Effect_Enum.NORMAL).GetComponent<PopUserReward>().OnSetUserRewardPage(RootObj.data);
            }
        }
        else
        {
            // On a server error the message is shown and the loading view is hidden.
            GTips._instance.ShowInfo(RootObj.msg);
            LoadingView.SetActive(false);
        }
    }

    /// <summary>
    /// 改变答题界面数据回调
    /// </summary>
    /// <param name="obj"></param>
    private void ToChangeAnswerPageData(string obj)
    {
        if (obj == null || obj == string.Empty)
            return;

        RootObject data = JsonMapper.ToObject<RootObject>(obj);

        if (data.code == 0)
        {
            // Ad and video flags are copied into static fields that other classes read.
            MADManager.JiLiScrrenGap = data.data.videoFlag;
            videoSHow = data.data.videoShow;
            FloatCoinList = data.data.floatCoinList; //悬浮红包
            // Floating packets are created only for entries that have no node yet.
            XuanFuHongBaoSet(FloatCoinList);
            MPlayerDataManager.GetInstance().userGroup = data.data.userGroup;
            MPlayerDataManager.GetInstance().IsNewUser = data.data.isNew;
            MPlayerDataManager.GetInstance().UserGoldNumber = data.data.coin;
            // Coins are shown in 元 at 10000 coins per unit with two decimals; for example, coin
            // 12345 gives 1.2345, shown as "1.23元". The same string is broadcast on MUpdateMoney
            // and copied to the red-packet group page.
            Money_EffectText.GetComponent<Text>().text = (data.data.coin * 0.0001f).ToString("f2") + "元";
            MEventControl.MUpdateMoney.BroadCastEvent(Money_EffectText.GetComponent<Text>().text);
            RedPacketGroupMoney_EffectText.GetComponent<Text>().text = (data.data.coin * 0.0001f).ToString("f2") + "元";


            //如果为空则隐藏任务提示
            if (data.data.tips == null || data.data.tips == "")
            {
                // An empty tip hides the hint bubble's parent. The text is assigned in both cases.
                HintText.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                HintText.transform.parent.gameObject.SetActive(true);
            }
            HintText.text = data.data.tips;
            // Each page reply starts the swing again, so the one before is stopped first.
            HintText.transform.parent.transform.DOKill();
            // The bubble rocks between -2 and 2 degrees every half second with no end.
            HintText.transform.parent.transform.DORotate(new Vector3(0, 0, 2), 0.5f)
                .SetLoops(-1, LoopType.Yoyo)
                .SetEase(Ease.OutSine)
                .ChangeStartValue(new Vector3(0, 0, -2));

            MPlayerDataManager.GetInstance().topTips = data.data.tips;
            MPlayerDataManager.GetInstance().nextLvTarget = data.data.target;

            #region 新用户指引
            // The new-user hint popup opens on every page reply while isNew is true.
            if (MPlayerDataManager.GetInstance().IsNewUser)
            {
                MUIViewManager.GetInstance().Show_UIView(UIViewName.NewUserHint, UI_Enum.POP, UI_Effect_Enum.NORMAL);
            }

            #endregion


            // The daily withdraw list is kept here for Btn_ShowEveryDayWithDraw and in TaskModel
            // for the task page.
            dayWithdrawInfos = data.data.dayWithdrawInfos;
            Singleton<TaskModel>.Ins.dayWithdrawInfos = data.data.dayWithdrawInfos;





            dayTips.text = data.data.dayTips;
            Singleton<TaskModel>.Ins.Hinttxt = data.data.dayTips;


            // The day-tip bubble gets the same swing at ±5 degrees, and DOKill first removes the
            // swing from the previous reply.
            dayTips.transform.parent.transform.DOKill();
            dayTips.transform.parent.transform.DORotate(new Vector3(0, 0, 5), 0.5f)
                .SetLoops(-1, LoopType.Yoyo)
                .SetEase(Ease.OutSine)
                .ChangeStartValue(new Vector3(0, 0, -5));



            // Either value of canWithdraw leaves the hand and glow hidden.
            if (data.data.canWithdraw)
            {
                Hand_AnimatorNode.SetActive(false);
                BtnLight_AnimatorNode.SetActive(false);
            }
            else
            {
                Hand_AnimatorNode.SetActive(false);
                BtnLight_AnimatorNode.SetActive(false);
            }

            #region 零花钱进度显示
            // When pocket money is enabled, the button, its tip text and the shared
            // Model_Singleton fields are all set from the reply.
            if (data.data.pinMoney)
            {
                pinMoneyBtnStatus = data.data.pinMoneyBtnStatus;
                LhqBtn.SetActive(true);
                Singleton<Model_Singleton>.Ins.pinMoneyBtnStatus = pinMoneyBtnStatus;
                Singleton<Model_Singleton>.Ins.TheYsBool = true;
                Singleton<Model_Singleton>.Ins.strys = data.data.pinMoneyTips;
                LhqTips_Text.text = data.data.pinMoneyTips;
                MPlayerDataManager.GetInstance().PinMoneyCash = data.data.pinMoneyCash;//储存当前玩家领取零花钱池中红包结果


                System.DateTime d1 = System.DateTime.Now;
                d1 = d1.AddDays(1);
                d1 = System.Convert.ToDateTime(d1.ToString("D"));
                d1= d1.AddSeconds(-1);
                // A running pocket-money countdown is stopped on every page reply, in both
                // branches.
                if (DJs_enumerable != null)
                {
                    StopCoroutine(DJs_enumerable);
                }

                // Above 0.3 the label reads 可提现. Otherwise the cash times 10000 is shown, so
                // "0.25" shows 2500. float.Parse throws if pinMoneyCash is not a number.
                if (float.Parse(data.data.pinMoneyCash) > 0.3f)
                {
                    LhqDjs_Text.text = "可提现";
                    Singleton<Model_Singleton>.Ins.strzx = "可提现";
                }
                else
                {
                    LhqDjs_Text.text = (float.Parse(data.data.pinMoneyCash) * 10000).ToString("f0");
                    Singleton<Model_Singleton>.Ins.strzx = (float.Parse(data.data.pinMoneyCash) * 10000).ToString("f0");
                }
                // Sends the tip and label text to the task page through MessageManager.
                Singleton<MessageManager>.Ins.Sendmessage(Info_id.TaskYS, Singleton<Model_Singleton>.Ins.strys, Singleton<Model_Singleton>.Ins.strzx);
            }
            else
            {
                if (DJs_enumerable != null)
                {
                    StopCoroutine(DJs_enumerable);
                }
                // When pocket money is disabled, the button is hidden and the Model_Singleton
                // fields are left unchanged.
                LhqBtn.SetActive(false);
            }

            #endregion

            #region 连对红包
            // Runs only when the page reply carries combo info. ShowTopic repeats the same steps
            // for question replies.
            if (data.data.quesCorrectRewardInfoDto != null)
            {
                ConsecutiveTipsDownText.text = data.data.quesCorrectRewardInfoDto.tips;
                ConsecutiveRateSlider.value = data.data.quesCorrectRewardInfoDto.consecutiveRate;
                ConsecutiveRate = data.data.quesCorrectRewardInfoDto.consecutiveRate;
                ConsecutiveMissionId = data.data.quesCorrectRewardInfoDto.consecutiveMissionId == null ? "" : data.data.quesCorrectRewardInfoDto.consecutiveMissionId;
                Debug.Log("当前的进度：" + ConsecutiveRate + "当前的抽奖mid：" + ConsecutiveMissionId);

                if (ConsecutiveRate >= 1)
                {

                    #region 1.0 晃动红包
                    if (tComboNode != null)
                    {
                        tComboNode.Kill();
                    }
                    // The old shake is killed first. The new one moves between (255,-118) and
                    // (247,-110) in 0.12 s steps for 12 yoyo loops, about 1.44 s. Then onComplete
                    // restarts it with a 2 s delay, so the shake keeps repeating until it is
                    // killed.
                    tComboNode = ComboNode.transform.DOLocalMove(new Vector3(247, -110, 0), 0.12f)
                        .SetLoops(12, LoopType.Yoyo)
                        .SetEase(Ease.OutSine)
                        .ChangeStartValue(new Vector3(255, -118, 0));
                    tComboNode.onComplete = () =>
                    {
                        tComboNode.Restart(true, 2);
                    };
                    #endregion

                    #region 2.0 倒计时效果
                    // The previous countdown is stopped before the new one starts. If the reply
                    // has no receiveFailureTime, no countdown runs.
                    if (enumerable != null)
                    {
                        StopCoroutine(enumerable);
                    }
                    if (data.data.quesCorrectRewardInfoDto.receiveFailureTime != null)
                    {
                        enumerable = StartCoroutine(updateMainLotteryProgress(data.data.quesCorrectRewardInfoDto.receiveFailureTime));
                    }
                    #endregion

                    #region 3.0 设置当前的抽奖的recordID
                    if (data.data.quesCorrectRewardInfoDto.recordId != null)
                    {
                        // recordId is stored in Lottery_Model for the combo lottery that follows.
                        Singleton<Lottery_Model>.Ins.recordId = data.data.quesCorrectRewardInfoDto.recordId;
                    }
                    Debug.Log("<color=red>RecordId:" + data.data.quesCorrectRewardInfoDto.recordId + "</color>");
                    Debug.Log("<color=red>consecutiveMissionId:" + data.data.quesCorrectRewardInfoDto.consecutiveMissionId + "</color>");
                    #endregion

                }
                else
                {
                    #region 1.0 杀死晃动
                    // Below full, the shake and the countdown are both stopped.
                    if (tComboNode != null)
                    {
                        tComboNode.Kill();
                    }
                    #endregion

                    #region 2.0 杀死倒计时
                    if (enumerable != null)
                    {
                        StopCoroutine(enumerable);
                    }
                    #endregion
                    // The packet moves back to its resting spot and shows progress with current in
                    // red; current 3 and target 5 show 3/5.
                    ComboNode.transform.DOLocalMove(new Vector3(247, -116, 0), 0.1f);
                    ComboNode.transform.Find("Text").GetComponent<Text>().text = string.Format("<color=red>{0}</color>/{1}", data.data.quesCorrectRewardInfoDto.current, data.data.quesCorrectRewardInfoDto.target);


                }
            }
            #endregion
        }
        else
        {
            // A non-zero code shows the server message and leaves every field as it was.
            GTips._instance.ShowInfo(data.msg);
        }
    }

    /// <summary>
    /// 更新主界面红包倒计时
    /// </summary>
    /// <returns></returns>
    IEnumerator updateMainLotteryProgress(string times)
    {
        // Each second the deadline is parsed again and its ticks are turned into milliseconds, by
        // taking off a fixed tick offset and multiplying by 0.0001. Then the TimeFormatTools
        // timestamp is subtracted from it.
        while (true)
        {
            System.DateTime d1 = System.Convert.ToDateTime(times);
            double t1 = (d1.Ticks - 621356256000000000) * (0.0001);
            double t2 = TimeFormatTools.GetTimestampForNetManager(2);
            double times_interval = t1 - t2;
            // With 1000 ms or less left, both combo texts are cleared, the shake is stopped and
            // the answer page is requested again to refresh the combo state.
            if (times_interval <= 1000)
            {
                StopCoroutine(enumerable);
                enumerable = null;
                //设置显示数据
                comBoneText.text = "";
                ConsecutiveTipsDownText.text = "";
                //3.0 跳动停止
                if (tComboNode != null)
                {
                    tComboNode.Kill();
                }


                MNetManager.GetInstance().Page();
                break;

            }




            // The remaining milliseconds are shown as minutes:seconds by adding them to midnight,
            // 1 January 1970. For example, 125000 ms shows "02:05". Hours are not shown, so
            // 3725000 ms also shows "02:05".
            comBoneText.text = new System.DateTime(1970, 1, 1, 0, 0, 0).AddMilliseconds(times_interval).ToString("mm:ss");
            yield return new WaitForSeconds(1f);
        }
        yield return null;
    }



    /// <summary>
    /// 更新主界面零花钱倒计时
    /// </summary>
    /// <returns></returns>
    IEnumerator updateMainDJS_Text(System.DateTime times)
    {
        while (true)
        {
            
            double t1 = (times.Ticks - 621356256000000000) * (0.0001);
            double t2 = TimeFormatTools.GetTimestampForNetManager(2);
            double times_interval = t1 - t2;
            if (times_interval <= 1000)
            {
                StopCoroutine(DJs_enumerable);
                DJs_enumerable = null;
                LhqDjs_Text.text = "";
                MNetManager.GetInstance().Page();
                break;
            }




            LhqDjs_Text.text = new System.DateTime(1970, 1, 1, 0, 0, 0).AddMilliseconds(times_interval).ToString("HH:mm:ss");
            yield return new WaitForSeconds(1f);
        }
        yield return null;
    }

    /// <summary>
    /// 更改当前红包以及答题数据以及答题界面信息
    /// </summary>
    /// <param name="mD"></param>
    public void ShowTopic(Data mD)
    {
        // int.Parse throws if currentLevel is not numeric. The string form is also kept in GateLv
        // and EndLv, which the reward request and the end-of-play report use.
        CurrentLevel = int.Parse(mD.currentLevel);
        MPlayerDataManager.GetInstance().GateLv = mD.currentLevel;
        // The hint/revive flag is cleared for every new question.
        MPlayerDataManager.GetInstance().TishiOrFuHuoTouch = false;
        Topic_Text.text = mD.topic;
        OptionalsList = mD.optionals;

        if (OptionalsList != null)
        {
            // Only the first two options are read, so a list with fewer than two entries throws.
            // CurrentRightChoose becomes 1 when the answer matches option A's part and 2
            // otherwise, so any answer that doesn't match A counts as B.
            Button_AText.text = OptionalsList[0].optional;
            Button_BText.text = OptionalsList[1].optional;
            //记录当前正确选项
            CurrentRightChoose = mD.answer == OptionalsList[0].part ? 1 : 2;
        }

        MPlayerDataManager.GetInstance().EndLv = mD.currentLevel;
        // Plays the question's voice clip from the reply.
        MAudioManager.GetInstance().PlayNetMp3Music(mD.voice);

        CurrentTmText.text = "第" + mD.currentLevel + "题";

        // An interstitial shows on levels 6, 10, 14 and every 4th level after; level 10 gives
        // (10-6)%4 = 0. The >5 check leaves out level 2, where (2-6)%4 is also 0.
        if ((CurrentLevel - 6) % 4 == 0 && CurrentLevel > 5)
        {
            MADManager._instance.OnShowChaPin();
        }




        #region CorrectCount为当前选择过的题目，

        CorrectCount = mD.correctCount;
        MPlayerDataManager.GetInstance().CorrectCount = CorrectCount;
        // isMustShowAD is raised at counts 4, 9, 14 and so on, one short of a multiple of 5,
        // unless isSHowAdOver is 1. Every other count resets isSHowAdOver to 0, so the next such
        // count raises the flag again.
        if ((CorrectCount + 1) % 5 == 0 && CorrectCount != 0)
        {
            isMustShowAD = true;

            if (PlayerPrefs.GetInt("isSHowAdOver") == 1)
            {
                isMustShowAD = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt("isSHowAdOver", 0);
            isMustShowAD = false;
        }

        #endregion

        CorrectCountTmText.text = "已答对:" + mD.correctCount + "题";
        // The streak label grows to 1.5 in 0.2 s and then shrinks back to 1 in 0.1 s.
        ConsecutiveTipsText.gameObject.transform.DOScale(1.5f, 0.2f).onComplete = () =>
        {
            ConsecutiveTipsText.gameObject.transform.DOScale(1f, 0.1f);
        };


        ConsecutiveTipsText.text = "连对 X <color=red><size=42>" + mD.consecutiveCount + "</size></color>";
        // quesCorrectRewardInfoDto is read with no null check, so the question reply must carry
        // it. The combo steps below match the page handler's.
        ConsecutiveTipsDownText.text = mD.quesCorrectRewardInfoDto.tips;
        ConsecutiveRateSlider.value = mD.quesCorrectRewardInfoDto.consecutiveRate;
        ConsecutiveRate = mD.quesCorrectRewardInfoDto.consecutiveRate;
        ConsecutiveMissionId = mD.quesCorrectRewardInfoDto.consecutiveMissionId == null ? "" : mD.quesCorrectRewardInfoDto.consecutiveMissionId;
        if (ConsecutiveRate >= 1)
        {
            #region 1.0 晃动红包
            if (tComboNode != null)
            {
                tComboNode.Kill();
            }
            tComboNode = ComboNode.transform.DOLocalMove(new Vector3(247, -110, 0), 0.12f)
            .SetLoops(12, LoopType.Yoyo)
            .SetEase(Ease.OutSine)
            .ChangeStartValue(new Vector3(255, -118, 0));
            tComboNode.onComplete = () =>
            {
                tComboNode.Restart(true, 2);
            };
            #endregion


            #region 2.0 倒计时效果
            if (enumerable != null)
            {
                StopCoroutine(enumerable);
            }
            if (mD.quesCorrectRewardInfoDto.receiveFailureTime != null)
            {
                enumerable = StartCoroutine(updateMainLotteryProgress(mD.quesCorrectRewardInfoDto.receiveFailureTime));
            }
            #endregion

            #region 3.0 设置当前的抽奖的recordID
            if (mD.quesCorrectRewardInfoDto.recordId != null)
            {
                Singleton<Lottery_Model>.Ins.recordId = mD.quesCorrectRewardInfoDto.recordId;
            }
            #endregion
        }
        else
        {
            #region 1.0 杀死晃动
            if (tComboNode != null)
            {
                tComboNode.Kill();
            }
            #endregion

            #region 2.0 杀死倒计时
            if (enumerable != null)
            {
                StopCoroutine(enumerable);
            }
            #endregion
            ComboNode.transform.DOLocalMove(new Vector3(247, -116, 0), 0.1f);
            ComboNode.transform.Find("Text").GetComponent<Text>().text = string.Format("<color=red>{0}</color>/{1}", mD.quesCorrectRewardInfoDto.current, mD.quesCorrectRewardInfoDto.target);

        }
        // The slide-in unlocks the buttons when it finishes.
        AandB_ButtonMoveEffect();


        // The seconds counter restarts, so the next ReportEndPlay measures only this question.
        EndTimes = 0;
        EmbedSdk.Api.Embed.Instance.ReportStartPlay(mD.currentLevel + "");
    }

    IEnumerator StopComboShakeLater()
    {
        yield return new WaitForSeconds(3.7f);
        tComboNode.Kill();
        yield return new WaitForSeconds(1.7f);
        transform.DORotate(new Vector3(0, 0, 0), 0.2f);
        
    }

    /// <summary>
    /// 更改主界面答题进度
    /// </summary>
    /// <param name="obj"></param>
    private void ToChangeAnswerMoudleInfo(string obj)
    {
        if (obj == null || obj == string.Empty)
            return;

        RootObject data = JsonMapper.ToObject<RootObject>(obj);

        if (data.code == 0)
        {
            // After the question is shown, the red dot data is requested again.
            ShowTopic(data.data);


            MNetManager.GetInstance().GetRedDotData();
        }
        else
        {
            GTips._instance.ShowInfo(data.msg);
        }
    }

    /// <summary>
    /// 改变答题结束界面回调
    /// </summary>
    /// <param name="obj"></param>
    private void ToChangeAnswerFinish(string obj)
    {
    }

    /// <summary>
    /// 请求答题界面信息接口
    /// </summary>
    public void RequestAnswerPageInfo()
    {
        // Also called by ChangeMainShowView for page 0 and by the MRequestAnswerViewInfo event.
        MNetManager.GetInstance().Page();
    }

    /// <summary>
    /// 请求下一题接口
    /// </summary>
    public void RequestAnswerQuestions()
    {
        // Also triggered by AorB_ButtonOnClick after repeated taps while the buttons are locked.
        MNetManager.GetInstance().Info();
    }
    #endregion

    /// <summary>
    /// whichBtn 1 paints A and any other value paints B. isReset puts both back to NormalSprite and
    /// ignores the other arguments, as the -1 call in AandB_ButtonMoveEffect relies on.
    /// </summary>
    public void ChangeButtonImg(int whichBtn, bool isTrue, bool isReset = false)
    {
        if (isReset)
        {
            Button_ABtn.GetComponent<Image>().sprite = NormalSprite;
            Button_BBtn.GetComponent<Image>().sprite = NormalSprite;
            return;
        }
        if (whichBtn == 1)
        {
            if (isTrue)
            {
                Button_ABtn.GetComponent<Image>().sprite = RightlSprite;
            }
            else
            {
                Button_ABtn.GetComponent<Image>().sprite = WronglSprite;
            }
        }
        else
        {
            if (isTrue)
            {
                Button_BBtn.GetComponent<Image>().sprite = RightlSprite;
            }
            else
            {
                Button_BBtn.GetComponent<Image>().sprite = WronglSprite;
            }
        }
    }

    /// <summary>
    /// 改变按钮是否可点击
    /// </summary>
    /// <param name="cane"></param>
    public void CanTouchNextButton(bool cane)
    {
        // AorB_ButtonOnClick reads this gate. Each accepted tap clears it, and the slide-in
        // completion or the MShowAnswerRightEffetButtonCanTouch event sets it again.
        CurrentCanChoose = cane;
    }

    void InvokeFiveScenconds()
    {
        // New-user path: the level is reported as answered correctly with "1" and the loading view
        // is shown; Reward_ViewCallBack hides it for new users. Success is reported with the
        // EndTimes seconds.
        MNetManager.GetInstance().Reward_Config("answer_correct_reward", MPlayerDataManager.GetInstance().EndLv, "1");
        LoadingView.SetActive(true);
        GTips._instance.ShowInfo("答对5题可提现0.3元");

        EmbedSdk.Api.Embed.Instance.ReportEndPlay(MPlayerDataManager.GetInstance().EndLv, "success", EndTimes);
    }



    //网络模式测试专用
    public static bool isNeedShowNewUserHelp = false;


    #region 测试模式
    int answerCOunt = 5;
    bool aiteIsShow = false;
    #endregion
    int toucN = 0;
    bool winOrlose = false;
    /// <summary>
    /// A，B按钮点击响应事件
    /// </summary>
    public void AorB_ButtonOnClick(int whichBtn)
    {
        CurrentWhichButton = whichBtn;



        // toucN counts taps made while locked. After two ignored taps, the next tap requests the
        // question again with Info and is then counted again if the buttons are still locked.
        if (toucN > 1)
        {
            toucN = 0;
            MNetManager.GetInstance().Info();
        }

        if (CurrentCanChoose)
        {

            #region 答题检测
            answerCOunt--;
            if (answerCOunt < 0 && !aiteIsShow)
            {
                aiteImg.SetActive(false);
                aiteIsShow = false;
            }
            #endregion
            toucN = 0;
            // Locks the buttons at once, so a second tap before the slide-in is counted in toucN
            // and is not scored.
            CanTouchNextButton(false);

            //新玩家强制进来先点击A按钮
            if (MPlayerDataManager.GetInstance().IsNewUser)
            {
                // New users always take the correct path on button A, whichever button was tapped.
                // The reward request runs through Invoke with no delay.
                winOrlose = true;
                Button_ABtn.transform.Find("hand").gameObject.SetActive(false);
                rectGuidanceControllerImage.SetActive(false);
                LoadingView.SetActive(true);
                Invoke("InvokeFiveScenconds", 0f);
                ChangeButtonImg(1, true);
                MAudioManager.GetInstance().PlaySound(2);
                return;
            }

            // The result goes out as Reward_Config's last argument, "1" for right and "2" for
            // wrong. winOrlose keeps it so Reward_ViewCallBack can choose between the right and
            // wrong popups.
            if (whichBtn == 1)
            {
                if (CurrentRightChoose == 1)
                {
                    winOrlose = true;
                    MPlayerDataManager.GetInstance().TishiOrFuHuoTouch = false;
                    // Only correct answers send the success report and play sound 2.
                    EmbedSdk.Api.Embed.Instance.ReportEndPlay(MPlayerDataManager.GetInstance().EndLv, "success", EndTimes);
                    MNetManager.GetInstance().Reward_Config("answer_correct_reward", MPlayerDataManager.GetInstance().EndLv, "1");
                    ChangeButtonImg(1, true);
                    MAudioManager.GetInstance().PlaySound(2);
                }
                else
                {
                    winOrlose = false;
                    ChangeButtonImg(1, false);
                    MNetManager.GetInstance().Reward_Config("answer_correct_reward", MPlayerDataManager.GetInstance().EndLv, "2");
                }
            }
            else
            {
                if (CurrentRightChoose == 2)
                {
                    winOrlose = true;
                    MPlayerDataManager.GetInstance().TishiOrFuHuoTouch = false;
                    EmbedSdk.Api.Embed.Instance.ReportEndPlay(MPlayerDataManager.GetInstance().EndLv, "success", EndTimes);
                    MNetManager.GetInstance().Reward_Config("answer_correct_reward", MPlayerDataManager.GetInstance().EndLv, "1");
                    ChangeButtonImg(2, true);
                    MAudioManager.GetInstance().PlaySound(2);
                }
                else
                {
                    winOrlose = false;
                    MNetManager.GetInstance().Reward_Config("answer_correct_reward", MPlayerDataManager.GetInstance().EndLv, "2");
                    ChangeButtonImg(2, false);
                }
            }

        }
        else
        {
            toucN++;
        }
    }

    /// <summary>
    /// 切换A,B按钮时动画效果设置
    /// </summary>
    public void AandB_ButtonMoveEffect()
    {
        // Both buttons are turned back on, since ToChooseAgain may have disabled one, and their
        // sprites are reset. Both jump to x = Screen.width in local space and slide back; B takes
        // 0.4 s against A's 0.3 s, so unlocking when B finishes means both are in place.
        Button_ABtn.GetComponent<Button>().interactable = true;
        Button_BBtn.GetComponent<Button>().interactable = true;
        ChangeButtonImg(-1, true, true);
        Button_ABtn.transform.localPosition = new Vector3(Screen.width, Button_ABtn.transform.localPosition.y, 0);
        Button_BBtn.transform.localPosition = new Vector3(Screen.width, Button_BBtn.transform.localPosition.y, 0);
        Button_ABtn.transform.DOLocalMove(Button_AV3, 0.3f);
        Button_BBtn.transform.DOLocalMove(Button_BV3, 0.4f).onComplete = () =>
        {
            CanTouchNextButton(true);
        };

    }

    /// <summary>
    /// 再选一次
    /// </summary>
    public void ToChooseAgain()
    {
        //切换按钮状态(1.如果当前是左侧选项正确，则点击后左侧选项不可用，右侧选项可用，2.反之亦然)
        bool temporarySituation = CurrentRightChoose == 1 ? true : false;
        // For example, with CurrentRightChoose 2, A is disabled and gray and B stays enabled. With
        // -1, before any question, A is treated as wrong too.
        Button_ABtn.GetComponent<Button>().interactable = temporarySituation;
        Button_BBtn.GetComponent<Button>().interactable = !temporarySituation;
        //设置两按钮颜色状态(1.如果左侧按钮可交互，则右侧按钮会变灰，2.反之亦然)
        if (Button_ABtn.GetComponent<Button>().interactable)
        {
            Button_BBtn.GetComponent<Image>().sprite = GraySprite;
        }
        else
        {
            Button_ABtn.GetComponent<Image>().sprite = GraySprite;
        }

        // Marks that a hint or revive was used for this question; ShowTopic clears it.
        MPlayerDataManager.GetInstance().TishiOrFuHuoTouch = true;
    }

    #region 按钮功能点击事件

    /// <summary>
    /// 显示单日提现展板
    /// </summary>
    public void Btn_ShowEveryDayWithDraw()
    {
        // Uses the list from the last page reply, which is empty until one arrives.
        MUIViewManager.GetInstance().Show_UIView(UIViewName.DailyWithDraw, UI_Enum.POP, UI_Effect_Enum.NORMAL).GetComponent<PopDaliyWithDrawView>().OnSetDailyDrawView(dayWithdrawInfos);
    }

    /// <summary>
    /// 显示体现界面
    /// </summary>
    public void Btn_ShowTx()
    {
        Hand_AnimatorNode.SetActive(false);
        BtnLight_AnimatorNode.SetActive(false);

        // Both balance and profile data are requested. MyInfo_GetModel opens the My page when the
        // info reply is handled.
        MNetManager.GetInstance().Get_GetMoney_Config();
        MNetManager.GetInstance().GetMyInfo_Config();


    }

    /// <summary>
    /// 提示按钮
    /// </summary>
    public void Btn_ShowHint()
    {
        Embed.Instance.ReportAdSceneShow("YOUR_AD_SCENE_ID");
        Embed.Instance.ReportAdRewardClick("YOUR_AD_SCENE_ID");

        // Marks the hint as the ad requester. When the video finishes, TiShiVideoFinish runs
        // through MTiShiVideoFinsh, reports the video and calls ToChooseAgain.
        MPlayerDataManager.GetInstance().WhoSendRequestToGetReward = SendAdName.TiShi;
        MPlayerDataManager.GetInstance().TishiOrFuHuoTouch = true;

        MADManager._instance.OnShowJiAD(SendAdName.TiShi);

    }

    /// <summary>
    /// 提示视频播放完成接口
    /// </summary>
    private void TiShiVideoFinish()
    {
        // Reports the hint video as finished and then leaves only the correct answer button
        // enabled.
        MNetManager.GetInstance().Video_Finish("question_tip", "", "", "", "", "0", 1);
        ToChooseAgain();
    }

    /// <summary>
    /// 连对视频播放完成接口
    /// </summary>
    private void LianDuiVideoFinish()
    {
        // The mission id is empty when the server sent none.
        MNetManager.GetInstance().Video_Finish(ConsecutiveMissionId, "", "", "", "", "0", 1);
    }

    /// <summary>
    /// 连对红包，无头红包
    /// </summary>
    public void Btn_LianDuiRedPacket()
    {
        // A full packet requests the lottery config, which Lottery_GetModel turns into the lottery
        // popup, and marks the combo packet as the requester. Below full, a tip is shown and the
        // shake stops.
        if (ConsecutiveRate >= 1)
        {
            MNetManager.GetInstance().GetLotteryConfig();
            MPlayerDataManager.GetInstance().WhoSendRequestToGetReward = SendAdName.LianDui;
        }
        else
        {
            GTips._instance.ShowInfo("继续答题可获得提现机会");
            if (tComboNode != null)
            {
                tComboNode.Kill();
            }

        }
    }
    void VideoFinishCallBack(string obj)
    {
        if (obj == null || obj == string.Empty)
            return;

        RootObject data = JsonMapper.ToObject<RootObject>(obj);

        if (data.code == 0)
        {

            // Only a non-empty tip is shown after a successful video report.
            if (data.data.tips != null && data.data.tips != string.Empty)
            {
                GTips._instance.ShowInfo(data.data.tips);
            }
        }
        else
        {
            GTips._instance.ShowInfo(data.msg);
        }
    }

    #endregion

    #region 网络回调方法

    #region 大厅界面
    //大厅界面网络回调
    private void OpenGame_GetModel(string obj)
    {
        if (obj != null && obj != "")
        {
            RootObject OBJ;
            OBJ = JsonMapper.ToObject<RootObject>(obj);
            if (OBJ.code == 0)
            {
                string phone = OBJ.data.phone;
                string scholarShip = OBJ.data.scholarShip;
                bool sign = OBJ.data.sign;
                int signDay = OBJ.data.signDay;
                string signRate = OBJ.data.signRate;

                // The lobby fields are passed on to Model_Singleton as they are.
                Singleton<Model_Singleton>.Ins.GetOpenGame_Model(phone, scholarShip, sign, signDay, signRate);

            }
        }
    }

    //奖学金
    private void Scholarship_GetModel(string obj)
    {
        if (obj != null && obj != "")
        {
            RootObject OBJ;
            OBJ = JsonMapper.ToObject<RootObject>(obj);
            if (OBJ.code == 0)
            {
                string currentShip = OBJ.data.currentShip;
                List<ScholarShipDataDtoList> scholarShipDataDtoList = OBJ.data.scholarShipDataDtoList;
                // Passes the current scholarship and its list to Model_Singleton.
                Singleton<Model_Singleton>.Ins.Getscholarship_Model(currentShip, scholarShipDataDtoList);
            }
        }

    }

    //通过日期签到
    private void SignInPhone_GetModel(string obj)
    {
        if (obj != null && obj != "")
        {
            RootObject OBJ;
            OBJ = JsonMapper.ToObject<RootObject>(obj);
            int code = OBJ.code;
        }

    }

    //领取金布
    private void SignInSave_GetModel(string obj)
    {
        if (obj != null && obj != "")
        {
            RootObject OBJ;
            OBJ = JsonMapper.ToObject<RootObject>(obj);
            if (OBJ.code == 0)
            {
                string currentRate = OBJ.data.currentRate;
                bool showRate = OBJ.data.showRate;
                // After the claim is stored, the main page is signalled and the open-game data is
                // requested again so the lobby fields refresh.
                Singleton<Model_Singleton>.Ins.GetSingInsace(currentRate, showRate);
                //给主页发送余额发放成功的信号
                Singleton<MessageManager>.Ins.Sendmessage(Info_id.Main_LaterData, "1");

                MNetManager.GetInstance().OpenGame_Model();
            }
        }

    }

    //更改领取后余额的内容回调
    private void Money_GetModel(string obj)
    {
        if (obj != null && obj != "")
        {
            RootObject OBJ;
            OBJ = JsonMapper.ToObject<RootObject>(obj);
            if (OBJ.code == 0)
            {
                string deltaShip = OBJ.data.deltaShip;
                bool frame = OBJ.data.frame;
                string rate = OBJ.data.rate;

                // Stores the amount added, the frame flag and the rate after a claim.
                Singleton<Model_Singleton>.Ins.GetAddMoney(deltaShip, frame, rate);

            }
        }

    }

    //任务配置
    private void Task_GetModel(string obj)
    {
        if (obj != null && obj != "")
        {
            Configs OBJ;
            OBJ = JsonMapper.ToObject<Configs>(obj);
            if (OBJ.code == 0)
            {
                List<TaskData> Listdata = OBJ.data;
                Singleton<TaskModel>.Ins.SetTaskListData(Listdata);

                // On success the task window opens only after the list is stored.
                Singleton<UIManager>.Ins.OpenWindows(UINames.UI_Task, UI_Layer._FullScreen, true);



            }
            else
            {
                // The failure tip joins message and code; message "x" with code 3 shows "x+3".
                GTips._instance.ShowInfo(OBJ.msg + "+" + OBJ.code);

            }
        }

    }

    //获取抽奖记录
    private void Lottery_GetModel(string obj)
    {
        Lottery Listdata = JsonMapper.ToObject<Lottery>(obj);
        List<LotterData> lotterdata = Listdata.data;
        // The list is stored before the lottery popup is shown, so it is ready when the popup
        // opens.
        Singleton<Lottery_Model>.Ins.SetlotterData(lotterdata);

        MUIViewManager.GetInstance().Show_UIView(UIViewName.PoP_Lottery, UI_Enum.POP, UI_Effect_Enum.NORMAL);

    }

    /// <summary>
    /// 完成抽奖
    /// </summary>
    /// <param name="obj"></param>
    private void LotteryOkay_Model(string obj)
    {

        LotteryOkay Listdata = JsonMapper.ToObject<LotteryOkay>(obj);
        LotterOkayData lotterdata = Listdata.data;
        Singleton<Lottery_Model>.Ins.SetLotterOkayData(lotterdata);


        // After the result is stored, the lottery view is signalled and the red dots are
        // refreshed.
        Singleton<MessageManager>.Ins.Sendmessage(Info_id.SHow_Lottery);


        MNetManager.GetInstance().GetRedDotData();

    }

    #endregion

    #region 我的界面

    /// <summary>
    /// 完成任务,获取完成任务获得金额
    /// </summary>
    /// <param name="obj"></param>
    private void GetTaskMoney(string obj)
    {
        Debug.Log("mmmmmm--出来了吗3");
        RootObject Root = JsonMapper.ToObject<RootObject>(obj);
        if (Root.code == 0)
        {
            Debug.Log("mmmmmm--出来了吗4");
            // When ThisIsFB is "2", either the pocket-money popup or the reward popup opens, and
            // both get the raw JSON. Other values refresh the answer page through
            // MRequestAnswerViewInfo.
            if (Singleton<TaskModel>.Ins.ThisIsFB == "2")
            {
                Debug.Log("mmmmmm--出来了吗5");
                if (Root.data.pinMoneyPop)
                {
                    Debug.Log("mmmmmm--出来了吗6");
                    MPlayerDataManager.GetInstance().PinMoneyCash = Root.data.pinMoneyCash;
                    MUIViewManager.GetInstance().Show_UIView("Pop_ProPie", UI_Enum.POP, UI_Effect_Enum.NORMAL).GetComponent<PopProPie>().Init_View(Root.data.pinMoneyCash, obj);
                }
                else
                {
                    Debug.Log("mmmmmm--出来了吗7");
                    MUIViewManager.GetInstance().Show_UIView(UIViewName.ProGetReward, UI_Enum.POP, UI_Effect_Enum.NORMAL).GetComponent<PopProGetReward>().InitView(obj, Root.data.pinMoneyAnimation);
                }

            }
            else
            {
                Debug.Log("mmmmmm--出来了吗8");
                MEventControl.MRequestAnswerViewInfo.BroadCastEvent();
            }

            Singleton<MessageManager>.Ins.Sendmessage(Info_id.ShowTaskTop);

            // The task config is fetched again, and its reply reopens UI_Task through
            // Task_GetModel.
            MNetManager.GetInstance().GetTaskConfig(); //完成任务后重新刷新任务界面

        }

    }

    //获取答题奖励
    private void Reward_ViewCallBack(string obj)
    {

        if (obj == null || obj == string.Empty)
            return;

        RootObject data = JsonMapper.ToObject<RootObject>(obj);

        if (data.code == 0)
        {
            // Hides the loading view that the new-user forced answer left showing.
            if (MPlayerDataManager.GetInstance().IsNewUser)
            {
                LoadingView.SetActive(false);
            }

            // winOrlose from the last accepted tap chooses the popup, and the raw JSON is passed
            // to it.
            if (winOrlose)
            {
                MUIViewManager.GetInstance().Show_UIView(UIViewName.ProAnswerRight, UI_Enum.POP, UI_Effect_Enum.NORMAL).GetComponent<PopProAnswerRight>().InitView(obj);
            }
            else
            {
                MUIViewManager.GetInstance().Show_UIView(UIViewName.WrongAnswer, UI_Enum.POP, UI_Effect_Enum.NORMAL).GetComponent<PopWrongAnswerToResurgence>().UpdateTips(obj);
            }

        }
    }


    /// <summary>
    /// 获取到的钱
    /// </summary>
    /// <param name="obj"></param>
    public void MyInfo_GetModel(string obj)
    {
        if (obj != null && obj != "")
        {
            MyFace OBJ;
            OBJ = JsonMapper.ToObject<MyFace>(obj);
            if (OBJ.code == 0)
            {
                // The data is stored before UI_My is opened.
                Singleton<MyFace_Model>.Ins.SetUserData(OBJ.data.luckDraws, OBJ.data.userGrade);

                Singleton<UIManager>.Ins.OpenWindows(UINames.UI_My, UI_Layer._FullScreen, false);

            }
            else
            {
                GTips._instance.ShowInfo("我的界面返回失败" + OBJ.msg);
            }
        }

    }

    /// <summary>
    /// 提现余额列表回调数据
    /// </summary>
    /// <param name="obj"></param>
    public void GetMyMoney_GetModel(string obj)
    {
        if (obj != null && obj != "")
        {
            GetMyMoney OBJ;
            OBJ = JsonMapper.ToObject<GetMyMoney>(obj);
            if (OBJ.code == 0)
            {
                // The withdraw lists are stored, then the My page is told to redraw.
                Singleton<GetMyMoney_Model>.Ins.SetMoney_Model(OBJ.data.formalList, OBJ.data.specialList);
                Singleton<MessageManager>.Ins.Sendmessage(Info_id.ShuaXinMyMain);
            }

        }

    }

    /// <summary>
    /// 提现回调数据
    /// </summary>
    /// <param name="obj"></param>
    private void GheTheMoney(string obj)
    {
        Debug.Log("mmmmmm点击提现回调：" + MPlayerDataManager.GetInstance().CorrectCount);

        if (obj != null && obj != "")
        {
            GetTheMoney OBJ;
            OBJ = JsonMapper.ToObject<GetTheMoney>(obj);
            if (OBJ.code == 0)
            {
                // After a successful withdrawal the page is refreshed, unless CorrectCount is
                // exactly 5.
                if (MPlayerDataManager.GetInstance().CorrectCount != 5)
                {
                    MNetManager.GetInstance().Page();
                }
                // The pocket-money withdrawal, identified by txMid, gets its own success message.
                if (MNetManager.GetInstance().txMid == "pin_money_0.3")
                {
                    GTips._instance.ShowInfo("恭喜您，额外零花钱提现成功~");
                }
                else
                {
                    GTips._instance.ShowInfo("已提交成功，最快30秒到账，请注意查收。");
                }

                // If the pocket-money popup is on top, only it is closed. Otherwise the
                // full-screen windows close and the My page data is fetched again.
                if (MUIViewManager.GetInstance().Get_CurrentShowUI() != null && MUIViewManager.GetInstance().Get_CurrentShowUI().name == "Pop_ProPie_LHQ")
                {
                    MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
                }
                else
                {
                    Singleton<UIManager>.Ins.ClouseAllWindows(UI_Layer._FullScreen);
                    MNetManager.GetInstance().Get_GetMoney_Config();
                    MNetManager.GetInstance().GetMyInfo_Config();
                }

                // double.Parse throws if cash is not a number.
                EmbedSdk.Api.Embed.Instance.ReportWithdraw("new_user_limit", double.Parse(OBJ.data.cash));

            }
            else
            {
                // Code -525 stores the error details and opens the withdraw explanation through
                // MessageManager, with no refresh.
                if (OBJ.code == -525)
                {
                    Singleton<GetMyMoney_Model>.Ins.errorDtos = OBJ.data.errorDto;

                    Singleton<MessageManager>.Ins.Sendmessage(Info_id.TanchuTXSM);
                }
                else
                {
                    // For other errors the page is refreshed under the same rule, the pocket-money
                    // popup is closed if it is on top, and the message is shown.
                    if (MPlayerDataManager.GetInstance().CorrectCount != 5)
                    {
                        MNetManager.GetInstance().Page();
                    }

                    if (MUIViewManager.GetInstance().Get_CurrentShowUI() != null)
                    {
                        if (MUIViewManager.GetInstance().Get_CurrentShowUI().name == "Pop_ProPie_LHQ")
                        {
                            MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
                        }
                    }
                    GTips._instance.ShowInfo(OBJ.msg);

                }
            }
        }

    }

    private void GetRedDotConfig(string obj)
    {
        if (obj != null && obj != "")
        {
            RedDotConfig OBJ;
            OBJ = JsonMapper.ToObject<RedDotConfig>(obj);
            Debug.Log("Red_--> 红点系统回调已收到");
            // The red dot data is stored in RedDot_Singleton.
            Singleton<RedDot_Singleton>.Ins.SetRedDotData(OBJ.data);
        }
    }
    #endregion

    #endregion
}
