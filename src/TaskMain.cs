/*
 * Builds the full-screen task page from TaskModel's list. Entry 0 fills the header (progress,
 * money text and main button), and every later non-null entry becomes an instantiated TaskIcon
 * row. Init can run repeatedly, so it clears the main button's listeners and destroys earlier rows
 * before rebuilding. Start sets up the swinging decoration, the two header buttons and two
 * listeners that refresh header texts.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TaskMain : UIBase
{
    private List<TaskData> _list;
    public Text TopOne;
    public Text TopTwo;
    public Text TopThree;
    public Text TopFour;
    public Button TopOneButton;
    public Button TopTwoButton;
    public Text TopMoney;
    public Slider TopSlider;
    public Button GetMoneyBtn;
    public Transform IconFather;
    public GameObject Icon;
    public List<Button> BottomBtn;
    public GameObject HYH;

    private List<GameObject> objLists = new List<GameObject>();

    public override UI_Layer layerType => UI_Layer._FullScreen;

    public override void Init()
    {
        // TheYsBool decides whether the second header button shows; when it does, its two texts
        // come from strys and strzx.
        if (Singleton<Model_Singleton>.Ins.TheYsBool)
        {
            TopTwoButton.gameObject.SetActive(true);
            TopThree.text = Singleton<Model_Singleton>.Ins.strys;
            TopFour.text = Singleton<Model_Singleton>.Ins.strzx;
        }
        else
        {
            TopTwoButton.gameObject.SetActive(false);
        }
        for (int i = 0; i < BottomBtn.Count; i++)
        {
            
            // The bottom button at index 1 is enlarged to 1.2 and every other one is reset to
            // normal size.
            if (i == 1)
            {
                BottomBtn[i].gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1);
            }
            else
            {
                BottomBtn[i].gameObject.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        // GetTaskListData returns null when the list is empty: then there is nothing to show.
        _list = Singleton<TaskModel>.Ins.GetTaskListData();
        if (_list == null)
        {
            return;
        }

        TopMoney.text = _list[0].desc;
        // A total of 0 would give the slider a zero range, so it is shown full instead, with
        // maximum 1 and value 1.
        if (_list[0].total == 0)
        {
            TopSlider.maxValue = 1;
            TopSlider.value = 1;
        }
        else
        {
            TopSlider.maxValue = _list[0].total;
            TopSlider.value = _list[0].current;
        }
        // Init may run many times on the same button, so old listeners are removed before the
        // switch adds a new one.
        GetMoneyBtn.onClick.RemoveAllListeners();

        // UserGoldNumber is scaled by 0.0001 and shown with two decimals; for example 12345
        // becomes "1.23元".
        TopOne.text = (MPlayerDataManager.GetInstance().UserGoldNumber * 0.0001f).ToString("f2") + "元";

        TopTwo.text =MPlayerDataManager.GetInstance().topTips;

        switch (_list[0].btnStatus)
        {
            case "0":
                GetMoneyBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("H_Images/TaskIma/To finish");
                GetMoneyBtn.onClick.AddListener(() =>
                {
                    Debug.Log("去完成");
                    Debug.Log("<color=red>本操作跳回答题页</color>");
                    Singleton<UIManager>.Ins.ClouseWindows(UINames.UI_Task);
                });
                break;

            case "1":
                GetMoneyBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("H_Images/TaskIma/Receive rewards");
                GetMoneyBtn.onClick.AddListener(() =>
                {
                    Debug.Log("领奖励");
                });
                break;

            case "2":
                GetMoneyBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("H_Images/TaskIma/Withdrawal");
                GetMoneyBtn.onClick.AddListener(() =>
                {
                    Debug.Log("提现未达到要求");
                    // Shows how many questions remain; for example total 10 and current 7 gives 3.
                    GTips._instance.ShowInfo("距离下次抽奖还差" + (_list[0].total - _list[0].current) + "题");
                });
                break;

            case "3":
                GetMoneyBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("H_Images/TaskIma/Immediate withdrawal_1");
                // A null or empty deadline sends no countdown message.
                if (_list[0].receiveFailureTime != null&&_list[0].receiveFailureTime!="")
                {
                    Singleton<MessageManager>.Ins.Sendmessage(Info_id.CountDown_Lottery, _list[0].receiveFailureTime);
                }
                // The click handlers read the _list field when clicked, so they use whatever list
                // the latest Init stored.
                GetMoneyBtn.onClick.AddListener(() =>
                {
                    Debug.Log("提现已达到要求");
                    Singleton<Lottery_Model>.Ins.recordId = _list[0].recordId;
                    if (_list[0].receiveFailureTime != null) {
                        Debug.Log(_list[0].receiveFailureTime+"<color=red>这是抽奖的最终截止时间</color>");
                    }
                    MNetManager.GetInstance().GetLotteryConfig();
                });
                break;

            default:
                GetMoneyBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("H_Images/TaskIma/To finish");
                GetMoneyBtn.onClick.AddListener(() =>
                {
                    Debug.Log("去完成");
                });
                break;
        }

        // Only a top task ready to withdraw shows the withdrawal image; the others keep the
        // sprite the switch set.
        if (_list[0].btnStatus == "3")
        {
            GetMoneyBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("H_Images/TaskIma/Immediate withdrawal");
        }
        // Rows created by the previous Init are destroyed and forgotten before new ones are built.
        if (objLists != null || objLists.Count != 0)
        {
            for (int m = 0; m < objLists.Count; m++)
            {
                Destroy(objLists[m]);
            }
            objLists.Clear();
        }

        // Starts at 1 because entry 0 is shown in the header; null entries are skipped and create
        // no row.
        for (int i = 1; i < _list.Count; i++)
        {
            if (_list[i] != null)
            {
                // Every row with a deadline also sends CountDown_Lottery, so one Init can send
                // several of these messages.
                if (_list[i].receiveFailureTime != null && _list[i].receiveFailureTime != "")
                {
                    Singleton<MessageManager>.Ins.Sendmessage(Info_id.CountDown_Lottery, _list[i].receiveFailureTime);
                }
                // Passing false keeps the prefab's local layout values under IconFather instead of
                // preserving its world position.
                var obj = Instantiate(Icon, IconFather, false);
                if (_list[i].opportunity)
                {
                    // Texta/TXJH must exist in the Icon prefab; otherwise Find returns null and
                    // this line throws.
                    obj.transform.Find("Texta/TXJH").gameObject.SetActive(true);
                }
                else
                {
                    obj.transform.Find("Texta/TXJH").gameObject.SetActive(false);
                }
                
                    // The clone is activated explicitly, which matters when the Icon template
                    // itself is kept inactive.
                    obj.SetActive(true);
                    obj.GetComponent<TaskIcon>().Init(_list[i]);
                
                objLists.Add(obj);
            }
        }
    }

    public void Start()
    {
        // Rotates HYH on z from -2 to 2 degrees over 0.5 s and back, looping forever with an
        // in-out ease.
        HYH.transform.DORotate(new Vector3(0, 0, 2f), 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad).ChangeStartValue(new Vector3(0, 0, -2f));

        TopOneButton.onClick.AddListener(() =>
        {
            // Closes the full-screen windows and requests fresh money and user info.
            Singleton<UIManager>.Ins.ClouseAllWindows(UI_Layer._FullScreen);

            MNetManager.GetInstance().Get_GetMoney_Config();
            MNetManager.GetInstance().GetMyInfo_Config();
        });
        TopTwoButton.onClick.AddListener(() =>
        {
            // pinMoneyBtnStatus decides between opening the pin-money pop-up with PinMoneyCash and
            // showing a tip asking the user to watch a video.
            if (Singleton<Model_Singleton>.Ins.pinMoneyBtnStatus)
            {
                MUIViewManager.GetInstance().Show_UIView("Pop_ProPie_LHQ").GetComponent<PopProPie>().Init_View(MPlayerDataManager.GetInstance().PinMoneyCash);
            }
            else
            {
                GTips._instance.ShowInfo("看视频开启零花钱");
            }
        });
       
        Singleton<MessageManager>.Ins.EventListen(Info_id.ShowTaskTop, ShowTop);
        Singleton<MessageManager>.Ins.EventListen(Info_id.TaskYS, ShowTopRight);
    }

    private void ShowTop(object obj)
    {
        TopOne.text = (MPlayerDataManager.GetInstance().UserGoldNumber * 0.0001f).ToString("f2") + "元";

        TopTwo.text = MPlayerDataManager.GetInstance().topTips;
    }

    private void ShowTopRight(object obj)
    {
        Debug.Log("<color=red>刷新任务页右上角数据</color>");
        // Expects the object[] built by Sendmessage, holding two strings; fewer than two values
        // throws, and a value that is not a string gives a null text.
        object[] _object = obj as object[];
        string str_0 = _object[0] as string;
        string str_1 = _object[1] as string;
        TopThree.text = str_0;
        TopFour.text = str_1;
    }
}

public class TaskData
{
    public int coin;
    public int current;
    public string desc;
    public string missionId;
    public string missionType;
    public string recordId;
    public string reward;
    public string taskId;
    public int total;
    /// <summary>
    /// Compared as the strings "0" to "3"; any other value takes the default branch.
    /// </summary>
    public string btnStatus;
    public string receiveFailureTime;//提现失效时间
    public bool opportunity;//是否显示提现机会
}
