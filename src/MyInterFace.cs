/*
 * Drives the full-screen personal page. OnEnable fills in the balance, id, level, avatar and
 * lottery panels from MPlayerDataManager and MyFace_Model, rebuilds the withdraw rows through
 * demo_Getmoney.Init, and forces the nested layouts to recompute. Messages registered in Awake
 * then keep the page current: a countdown string that Update displays, tip panels opened from
 * GetMyMoney_Model.errorDtos or closed again, and layout refreshes. Start wires up the record,
 * settings and withdraw buttons. Withdrawing requires the IsBingVx flag; without it a binding
 * starts instead, and DoVxBindTwo handles the reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
public class MyInterFace : UIBase
{
    

    public override UI_Layer layerType
    {
        get { return UI_Layer._FullScreen; }
    }

    public Button SZbtn;//设置按钮

    public Text MyMoney;//我的钱
    public Text MyId;//id
    public Text MyLv;//等级
    public Image Myhead;//头像

    public GameObject LotterTow;//第二个抽奖
    public GameObject LotterOne;//第一个抽奖

    public GameObject GetMyMoney;//抽奖获取零花钱

    public Button BtnTX;//提现记录
    public Button Tx;//提现按钮

    public GameObject TipsOne;//提示1
    public GameObject TipsTwo;//提示2


    /// <summary>
    /// The four layout roots are always rebuilt together, in the order TranFore, TranThree,
    /// TranTwo, TranOne.
    /// </summary>
    public RectTransform TranOne;
    public RectTransform TranTwo;
    public RectTransform TranThree;
    public RectTransform TranFore;

    /// <summary>
    /// OnEnable draws the button at index 2 at 1.2 scale and every other button at normal size.
    /// </summary>
    public List<Button> BottomBtn;//底部按钮配置

    public Text timersTxt;//给大家发红包倒计时

    public Demo_GetMoney demo_Getmoney;
    public ScrollRect messageScRect;

    /// <summary>
    /// Replaced in OnEnable. The click handlers read this field when clicked, so they always see
    /// the list from the latest OnEnable.
    /// </summary>
    List<luckDraws> lotteryList = new List<luckDraws>();

    /// <summary>
    /// boo and str hand countdown text to Update: ShowTime and OnEnable set str and raise boo, and
    /// Update shows the text once and lowers the flag.
    /// </summary>
    bool boo;
    string str;
    public void SHow()
    {
        timersTxt.text = str;
    }
    
    /// <summary>
    /// Awake runs once per instance, so each listener is added a single time, and nothing here
    /// removes them.
    /// </summary>
    void Awake()
    {        
        Singleton<MessageManager>.Ins.EventListen(Info_id.G_ShowTips, ShowTime);//倒计时
        Singleton<MessageManager>.Ins.EventListen(Info_id.TanchuTXSM, ShowTheTips);
        Singleton<MessageManager>.Ins.EventListen(Info_id.HideTxSm, HideTheTips);
        Singleton<MessageManager>.Ins.EventListen(Info_id.ShuaXinMyMain, Init);//刷新数据
    }
    /// <summary>
    /// Runs on every show and rebuilds everything from current data. With two or more entries,
    /// entry 0 goes to LotterOne and entry 1 to LotterTow. With a single entry, that entry goes to
    /// LotterTow and LotterOne stays hidden.
    /// </summary>
    private void OnEnable()
    {
        //控制下高亮
        for (int i = 0; i < BottomBtn.Count; i++)
        {
            if (i == 2)
            {
                BottomBtn[i].gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1);
            }
            else
            {
                BottomBtn[i].gameObject.transform.localScale = new Vector3(1,1,1);
            }
        }

        LotterOne.SetActive(false);

        TipsOne.gameObject.SetActive(false);
        TipsTwo.gameObject.SetActive(false);

        //获取数据
        lotteryList = Singleton<MyFace_Model>.Ins.GetluckDraws();

        // UserGoldNumber is divided by 10000 and rounded to two places, so 12345 shows as 1.23
        // followed by 元.
        MyMoney.text = Math.Round(MPlayerDataManager.GetInstance().UserGoldNumber/10000f,2).ToString()+ "元";
        MyId.text = MPlayerDataManager.GetInstance().UserID;
        MyLv.text = "LV" + Singleton<MyFace_Model>.Ins.GetUserGrade().ToString();
        // Loads asynchronously on each show; the text fields above are already set while the
        // download runs.
        StartCoroutine(LoadImageFromHttp(Myhead.gameObject, MPlayerDataManager.GetInstance().UserHeadUrl));

        if (lotteryList != null && lotteryList.Count > 0)
        {
            if(lotteryList.Count >= 2)
            {
                LotterOne.SetActive(true);
                // Cleared before adding because OnEnable runs on every show and would otherwise
                // stack one more handler per opening.
                LotterOne.transform.Find("Btn").GetComponent<Button>().onClick.RemoveAllListeners();

                //倒计时
                if (lotteryList[0].receiveFailureTime != null && lotteryList[0].receiveFailureTime != "")
                {
                    Debug.Log(timersTxt.name+ "这是抽奖倒计时" +lotteryList[0].receiveFailureTime);
                    // Same conversion as PlayCountDown: ticks minus the fixed constant, times
                    // 0.0001, giving milliseconds to compare with the network timestamp.
                    double timeOne = (DateTime.Parse(lotteryList[0].receiveFailureTime).Ticks - 621356256000000000) * 0.0001;
                    double n = TimeFormatTools.GetTimestampForNetManager(2);
                    double D = timeOne - n;

                    // Static snapshot of the remaining time; CountDown keeps it ticking via
                    // the CountDown_Lottery message.
                    System.DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0);
                    dt = dt.AddMilliseconds(D);
                    str = "本次抽奖机会即将失效，剩余<color=red>" + dt.ToString("mm:ss")+"</color>";
                    boo = true;

                    //倒计时
                    Singleton<MessageManager>.Ins.Sendmessage(Info_id.CountDown_Lottery, lotteryList[0].receiveFailureTime);
                }

                //进度条
                if (lotteryList[0].total == 0)
                {
                    // A total of 0 leaves nothing to measure, so the bar is drawn full at 1 of 1.
                    LotterOne.transform.Find("Slider").GetComponent<Slider>().value = 1;
                    LotterOne.transform.Find("Slider").GetComponent<Slider>().maxValue = 1;
                }
                else
                {
                    // The maximum goes first: the value is clamped to the maximum it is set under.
                    LotterOne.transform.Find("Slider").GetComponent<Slider>().maxValue = lotteryList[0].total;
                    LotterOne.transform.Find("Slider").GetComponent<Slider>().value = lotteryList[0].current;
                }

                LotterOne.transform.Find("Hind").GetComponent<Text>().text = lotteryList[0].desc;
                LotterOne.transform.Find("Btn").GetComponent<Button>().onClick.AddListener(delegate () {
                    // btnStatus is read at click time. "0" and "2" close UI_Task and UI_My and
                    // open the answer view; "1" and "3" store this entry's recordId in
                    // Lottery_Model before GetLotteryConfig; anything else does nothing. This
                    // local str hides the field str, so the countdown text is untouched.
                    string str = lotteryList[0].btnStatus;
                    switch (str)
                    {
                        case "0":
                            {
                                //返回做题
                                Singleton<UIManager>.Ins.ClouseWindows(UINames.UI_Task);
                                Singleton<UIManager>.Ins.ClouseWindows(UINames.UI_My);
                                MEventControl.MShowAnswerView.BroadCastEvent(0);
                            }
                            break;
                        case "1":
                            {
                                Singleton<Lottery_Model>.Ins.recordId = lotteryList[0].recordId;
                                MNetManager.GetInstance().GetLotteryConfig();
                            }
                            break;
                        case "2":
                            {
                                Debug.Log("回答题页");
                                Singleton<UIManager>.Ins.ClouseWindows(UINames.UI_Task);
                                Singleton<UIManager>.Ins.ClouseWindows(UINames.UI_My);
                                MEventControl.MShowAnswerView.BroadCastEvent(0);
                            }
                            break;
                        case "3":
                            {
                                Debug.Log("抽奖弹出");
                                Singleton<Lottery_Model>.Ins.recordId = lotteryList[0].recordId;
                                MNetManager.GetInstance().GetLotteryConfig();
                            }
                            break;
                        default:
                            break;
                    }
                });


                //进度条
                if (lotteryList[1].total == 0)
                {
                    LotterTow.transform.Find("Slider").GetComponent<Slider>().value = 1;
                    LotterTow.transform.Find("Slider").GetComponent<Slider>().maxValue = 1;
                }
                else
                {
                    LotterTow.transform.Find("Slider").GetComponent<Slider>().maxValue = lotteryList[1].total;
                    LotterTow.transform.Find("Slider").GetComponent<Slider>().value = lotteryList[1].current;
                }

                LotterTow.transform.Find("Hind").GetComponent<Text>().text = lotteryList[1].desc;
                LotterTow.transform.Find("Btn").GetComponent<Button>().onClick.RemoveAllListeners();
                LotterTow.transform.Find("Btn").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    // For the second entry, "0" and "2" only show a tip instead of leaving the
                    // page; "1" and "3" behave as they do for the first entry.
                    string str = lotteryList[1].btnStatus;
                    switch (str)
                    {
                        case "0":
                            {
                                GTips._instance.ShowInfo("暂未满足条件，请继续答题");
                            }
                            break;
                        case "1":
                            {
                                Singleton<Lottery_Model>.Ins.recordId = lotteryList[1].recordId;
                                MNetManager.GetInstance().GetLotteryConfig();
                            }
                            break;
                        case "2":
                            {
                                Debug.Log("回答题页");
                                GTips._instance.ShowInfo("暂未满足条件，请继续答题");
                            }
                            break;
                        case "3":
                            {
                                Debug.Log("抽奖弹出");
                                Singleton<Lottery_Model>.Ins.recordId = lotteryList[1].recordId;
                                MNetManager.GetInstance().GetLotteryConfig();
                            }
                            break;
                        default:
                            break;
                    }
                });
            }
            else
            {
                //进度条 (a total of 0 shows a full bar, as above)
                LotterTow.transform.Find("Slider").GetComponent<Slider>().maxValue = lotteryList[0].total == 0 ? 1 : lotteryList[0].total;
                LotterTow.transform.Find("Slider").GetComponent<Slider>().value = lotteryList[0].total == 0 ? 1 : lotteryList[0].current;

                LotterTow.transform.Find("Hind").GetComponent<Text>().text = lotteryList[0].desc;
                LotterTow.transform.Find("Btn").GetComponent<Button>().onClick.RemoveAllListeners();
                LotterTow.transform.Find("Btn").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    // A lone entry follows the second panel's rules, so "0" and "2" show a tip.
                    string str = lotteryList[0].btnStatus;
                    switch (str)
                    {
                        case "0":
                            {
                                GTips._instance.ShowInfo("暂未满足条件，请继续答题");
                            }
                            break;
                        case "1":
                            {
                                Singleton<Lottery_Model>.Ins.recordId = lotteryList[0].recordId;
                                MNetManager.GetInstance().GetLotteryConfig();
                            }
                            break;
                        case "2":
                            {
                                Debug.Log("回答题页");
                                GTips._instance.ShowInfo("暂未满足条件，请继续答题");
                            }
                            break;
                        case "3":
                            {
                                Debug.Log("抽奖弹出");
                                Singleton<Lottery_Model>.Ins.recordId = lotteryList[0].recordId;
                                MNetManager.GetInstance().GetLotteryConfig();
                            }
                            break;
                        default:
                            break;
                    }
                });
            }
        }
        else
        {
            Debug.Log("抽奖列表返回的是空的");
        }

        //常规 特殊
        demo_Getmoney.Init(null);
       

        //多次刷新 规避下可能存在的排序问题
        LayoutRebuilder.ForceRebuildLayoutImmediate(TranFore);
        LayoutRebuilder.ForceRebuildLayoutImmediate(TranThree);
        LayoutRebuilder.ForceRebuildLayoutImmediate(TranTwo);
        LayoutRebuilder.ForceRebuildLayoutImmediate(TranOne);

        // Canvases are updated both before and after the scroll position is set, so the position
        // applies to the rebuilt content.
        Canvas.ForceUpdateCanvases();
        //让滚动条滚动至底部
        messageScRect.verticalNormalizedPosition = 1;


        Canvas.ForceUpdateCanvases();
    }

    /// <summary>
    /// Null until the first successful load.
    /// </summary>
    Sprite headSprite;//上次加载的头像

    IEnumerator LoadImageFromHttp(GameObject headObject, string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            print("---load Succeed---");
            Texture2D head = www.texture;
            Sprite temSprite = Sprite.Create(head, new Rect(0, 0, head.width, head.height), new Vector2(0.5f, 0.5f));
            headObject.GetComponent<CircleImage>().sprite = temSprite;
            // The avatar loaded before this one goes with its texture.
            if (headSprite != null)
            {
                Destroy(headSprite.texture);
                Destroy(headSprite);
            }
            headSprite = temSprite;
        }
        // Disposed on success and error alike, after the texture has already been read.
        www.Dispose();
    }

    // Start is called before the first frame update
    void Start()
    {
        // DoVxBindTwo broadcasts MRefeshView after storing a new head URL, so ReHead shows the new
        // avatar.
        MEventControl.MRefeshView.AddEventHandler(ReHead);
        BtnTX.onClick.AddListener(delegate ()
        {
            MUIViewManager.GetInstance().ShowMore_UIView(UIViewName.WithDrawRecord, UI_Enum.POP, UI_Effect_Enum.NORMAL);
        });

        SZbtn.onClick.AddListener(delegate ()
        {
            MUIViewManager.GetInstance().Show_UIViewTest(UIViewName.SettingFullView, UI_Enum.FULLSCREEN, UI_Effect_Enum.OTHER);
        });

        Tx.onClick.AddListener(delegate ()
        {
            // A stored 0, which is also what GetInt returns for a key never set, starts a binding
            // with 999 instead of a withdrawal.
            if (PlayerPrefs.GetInt("IsBingVx") == 0)
            {
                int getWxId = 999;
                UnityToJava.GetInstance().GetVXBangDing(getWxId);
                Debug.Log("mmmmmm去绑定微信"+ getWxId);
            }
            else
            {
                Debug.Log("这是Id" + Singleton<GetMyMoney_Model>.Ins.missionId);

                // Uses the missionId last written by Demo_GetMoney: the entry clicked in
                // BtnOneShow, or by default the first formal entry.
                MNetManager.GetInstance().MWithDraw_Request(Singleton<GetMyMoney_Model>.Ins.missionId, "noLimitCoin", "3");
            }
           
          
        });

        MEventControl.MBindTwo.AddEventHandler(DoVxBindTwo);
    }

    // Update is called once per frame
    void Update()
    {
        // Several ShowTime messages within one frame collapse into the latest str, which is shown
        // once.
        if(boo== true)
        {
            boo = false;
            SHow();
        }    
    }

    void ReHead()
    {
        StartCoroutine(LoadImageFromHttp(Myhead.gameObject, MPlayerDataManager.GetInstance().UserHeadUrl)); 
    }

    //微信绑定回掉
    void DoVxBindTwo(string obj)
    {
        // An inactive page only logs and returns. Code 0 stores the wechat avatar and nickname,
        // clears isBingYk, sets IsBingVx to 1 so the withdraw button goes straight to
        // MWithDraw_Request from then on, and broadcasts MRefeshView. Any other code shows msg and
        // calls Register.
        Debug.Log("mmmmmm绑定回调了"+obj);
        if (!this.gameObject.activeSelf)
        {
            Debug.Log("mmmmmm我的页面的绑定回调了" + obj);
            return;
        }
        RootObject msg = JsonMapper.ToObject<RootObject>(obj);
        if (msg.code == 0)
        {
            MPlayerDataManager.GetInstance().UserHeadUrl = msg.data.wechat.headimgurl;
            MPlayerDataManager.GetInstance().UserName = msg.data.wechat.nickname;
            PlayerPrefs.SetInt("isBingYk", 0);//清除状态        
            PlayerPrefs.SetInt("IsBingVx", 1);//绑定完成

            GTips._instance.ShowInfo("绑定成功");
            MEventControl.MRefeshView.BroadCastEvent();
        }
        else
        {
            GTips._instance.ShowInfo(msg.msg);
            MNetManager.GetInstance().Register();
        }
    }

    private void ShowTime(object obj)
    {
        // Expects an object[] whose first item is the countdown string; the text appears on the
        // next Update.
        object[] tObj = obj as object[];
        str = tObj[0] as string;
        boo = true;
    }

    /// <summary>
    /// Handles HideTxSm: closes both tip panels, rebuilds TranOne here, then rebuilds all four
    /// roots again through Init.
    /// </summary>
    private void HideTheTips(object obj)
    {
        TipsOne.gameObject.SetActive(false);
        TipsTwo.gameObject.SetActive(false);
        LayoutRebuilder.ForceRebuildLayoutImmediate(TranOne);
        Init(null);
    }
    private void ShowTheTips(object obj)
    {
        // tipType "login" opens TipsOne with login progress and "grade" opens TipsTwo with grade
        // progress. Any other value, or a null error, opens nothing but still rebuilds the
        // layouts.
        WithDrawErrorDto errorDto = Singleton<GetMyMoney_Model>.Ins.errorDtos;
        if (errorDto != null)
        {
            if (errorDto.tipType == "login")
            {                
                TipsOne.gameObject.SetActive(true);
                Slider slider = TipsOne.transform.Find("Slider").GetComponent<Slider>();
                slider.maxValue = errorDto.totalLogin;
                slider.value = errorDto.currentLogin;

                TipsOne.transform.Find("TxtTS").GetComponent<Text>().text = errorDto.loginTips;
                // Example: currentLogin 3 of totalLogin 4 shows 75%.
                TipsOne.transform.Find("TxtBFB").GetComponent<Text>().text = (errorDto.currentLogin * 1.0f / errorDto.totalLogin * 1.0f * 100) + "%";
                TipsOne.transform.Find("TxtDay").GetComponent<Text>().text = "【已累计登录天数】"+ errorDto.currentLogin + "天";
                TipsOne.transform.Find("TxtTMS").GetComponent<Text>().text = "【今日答对题目数】"+ errorDto.todayQusCount + "题";

            }
            else if (errorDto.tipType == "grade")
            {
                TipsTwo.gameObject.SetActive(true);              

                Slider slider = TipsTwo.transform.Find("Slider1").GetComponent<Slider>();
                // Grade progress is measured against a fixed 30: userGrade 12 gives a bar at 12 of
                // 30 and the text 40%.
                slider.maxValue = 30;
                slider.value = errorDto.userGrade;

                TipsTwo.transform.Find("TxtJD1").GetComponent<Text>().text = (errorDto.userGrade*1.0/30.0*100)+ "%";
                TipsTwo.transform.Find("TxtTS").GetComponent<Text>().text = "【当前个人等级】：" + errorDto.userGrade;
                TipsTwo.transform.Find("Txt2XFTS").GetComponent<Text>().text = errorDto.gradeTips;
            }
        }
        LayoutRebuilder.ForceRebuildLayoutImmediate(TranFore);
        LayoutRebuilder.ForceRebuildLayoutImmediate(TranThree);
        LayoutRebuilder.ForceRebuildLayoutImmediate(TranTwo);
        LayoutRebuilder.ForceRebuildLayoutImmediate(TranOne);
    }

    /// <summary>
    /// Layout-only refresh, run on ShuaXinMyMain and from HideTheTips; it reloads no data. It is an
    /// overload beside the empty parameterless override below.
    /// </summary>
    public void Init(object obj)
    {
        //多次刷新 规避下可能存在的排序问题
        LayoutRebuilder.ForceRebuildLayoutImmediate(TranFore);
        LayoutRebuilder.ForceRebuildLayoutImmediate(TranThree);
        LayoutRebuilder.ForceRebuildLayoutImmediate(TranTwo);
        LayoutRebuilder.ForceRebuildLayoutImmediate(TranOne);
    }
    public override void Init()
    {
        
    }
}
