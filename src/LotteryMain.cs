/*
 * Runs the lottery wheel pop-up, in which a highlight walks around eight slot objects and stops on
 * the slot named by the stored draw result. The draw button disables itself and requests a result.
 * The SHow_Lottery message then calls Show, which resets the wheel and starts the walk that Update
 * advances each frame. Half a second after the walk ends, the result pop-up opens and this one
 * hides.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LotteryMain : MonoBehaviour
{
    private int IndexId;
    private float variable = 0.1f;
    private int JunpCount;
    public List<GameObject> List_Checked;
    public Button btn;
    public Button ClouseBtn;
    public Text djs;
    private int Num;
    public GameObject objsa;
    private float TimefoYs1S=0;
    private bool boo;
    private float theTime;
    private bool YS1S;

    private void OnEnable()
    {
        btn.interactable = true;

        // TimesDJS starts at "0:00" in Lottery_Model, so the countdown object stays hidden until
        // another countdown value is stored.
        if (Singleton<Lottery_Model>.Ins.TimesDJS == "0:00")
        {
            objsa.SetActive(false);
        }
        else
        {
            objsa.SetActive(true);
        }
        Init();
    }

    void Start()
    {
        Singleton<MessageManager>.Ins.EventListen(Info_id.SHow_Lottery, Show);
        Singleton<MessageManager>.Ins.EventListen(Info_id.Lottery_DJS, DJS_Lottery);
        ClouseBtn.onClick.AddListener(() =>
        {
            MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
        });
        btn.onClick.AddListener(() =>
        {
            btn.interactable = false;
            MNetManager.GetInstance().GetLotterOkay();
        });
    }

    private void Show(object obj)
    {
        int _c = Singleton<Lottery_Model>.Ins.GetLotterOkayData().drawSort;
        Debug.Log("这是中奖信息" + _c);
        IndexId = _c - 1;
        Init();

        List_Checked[Num].SetActive(true);
        // The close button stays hidden while the wheel turns and comes back in
        // ShowTheGetMoneyTips.
        boo = true;
        ClouseBtn.gameObject.SetActive(false);
    }

    private void DJS_Lottery(object obj)
    {
        djs.text = "本次提现机会即将失效，剩余 <color=red>" + Singleton<Lottery_Model>.Ins.TimesDJS + "</color>";
    }

    void Update()
    {
        if (boo)
        {
            ShowTheLottery();
        }

        if (YS1S)
        {
            TimefoYs1S += Time.deltaTime;
            if (TimefoYs1S >= 0.5f)
            {
                TimefoYs1S = 0;
                ShowTheGetMoneyTips();
            }
        }
    }

    private void ShowTheLottery()
    {

        // JunpCount counts down, so a step comes every 0.1 s while the count is above 31 or below
        // 16, and every 0.05 s in between, which gives a faster middle stretch.
        if (JunpCount >= 16 && JunpCount <= 31)
        {
            variable = 0.05f;
        }
        else
        {
            variable = 0.1f;
        }
        

        theTime += Time.deltaTime;
        if (theTime >= variable)
        {
            theTime = 0;
            List_Checked[Num++].SetActive(false);
            // Wraps at a fixed 8 rather than List_Checked.Count, so the list needs at least eight
            // entries.
            if (Num >= 8)
            {
                Num = 0;
            }
            List_Checked[Num].SetActive(true);
            JunpCount -= 1;

            if (JunpCount <= 0)
            {
                boo = false;
                YS1S = true;
            }
        }
    }

    public void ShowTheGetMoneyTips()
    {
        YS1S = false;
        ClouseBtn.gameObject.SetActive(true);
        Debug.Log("<color=red>弹出面板，关闭当前面板</color>");
        MUIViewManager.GetInstance().Show_UIView("Pop_LotteryGetMoney",UI_Enum.POP,UI_Effect_Enum.NORMAL);
        MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
    }

    public void Init()
    {
        variable = 0.1f;
        Num = 0;
        // The step count is 40 plus the 0-based slot, and 40 is five full turns of eight, so a
        // walk starting from slot 0 ends on IndexId. For drawSort 3, IndexId is 2, JunpCount is 42
        // and the walk stops on slot 2.
        JunpCount = 10 * 4 + IndexId ;
        for (int i = 0; i < List_Checked.Count; i++)
        {
            List_Checked[i].SetActive(false);
        }
        Debug.Log("转盘初始化成功");
    }
}
