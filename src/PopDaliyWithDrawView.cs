/*
 * Shows two daily withdrawal tiers from the server's list and reacts to taps on their buttons.
 * Each tier's btnStatus drives both the display and the click. "0" shows the label "提现", but a
 * click only shows a keep-answering tip. "1" shows a yellow "抽奖" button, and a click closes the
 * popup, stores the tier's recordId in Lottery_Model and requests the lottery config. "2" disables
 * the button as "已完成". OnSetDailyDrawView must run before OnBtnWithDraw, because the click handler
 * reads the list it stores.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopDaliyWithDrawView : MonoBehaviour
{
    public Button GradeOne;
    public Button GradeTwo;
    public Text GradeOneText;
    public Text GradeTwoText;
    public Sprite normal;
    public Sprite Yellownormal;
    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Only entries 0 and 1 are read; any further entries are ignored.
    /// </summary>
    private List<DayWithdrawInfos> _dayWithdrawInfos;
    public void OnSetDailyDrawView(List<DayWithdrawInfos> obj)
    {
        if (obj.Count > 0)
            Debug.Log("<color=blue>" + obj[0].recordId +"</color>");

        _dayWithdrawInfos = obj;
        // Fewer than two tiers cannot fill both rows, so the view closes and shows "数据不对".
        if (obj.Count > 1)
        {
            // Example: current "3", target "10" and desc "D" give a red "3" followed by "/10   D".
            GradeOneText.text = string.Format("<color=red>{0}</color>/{1}   {2}", obj[0].current, obj[0].target,
                obj[0].desc);
            // Statuses other than "0" and "1", including unexpected ones, fall through to the
            // disabled "已完成" state.
            if (obj[0].btnStatus == "0")
            {
                GradeOne.interactable = true;
                GradeOne.GetComponentInChildren<Text>().text = "提现";
                GradeOne.GetComponent<Image>().sprite = normal;
            }
            else if (obj[0].btnStatus == "1")
            {
                GradeOne.interactable = true;
                GradeOne.GetComponentInChildren<Text>().text = "抽奖";
                GradeOne.GetComponent<Image>().sprite = Yellownormal;
            }
            else
            {
                GradeOne.interactable = false;
                GradeOne.GetComponentInChildren<Text>().text = "已完成";
                GradeOne.GetComponent<Image>().sprite = normal;
            }

            GradeTwoText.text = string.Format("<color=red>{0}</color>/{1}   {2}", obj[1].current, obj[1].target,
                obj[1].desc);
            if (obj[1].btnStatus == "0")
            {
                GradeTwo.interactable = true;
                GradeTwo.GetComponentInChildren<Text>().text = "提现";
                GradeTwo.GetComponent<Image>().sprite = normal;
            }
            else if (obj[1].btnStatus == "1")
            {
                GradeTwo.interactable = true;
                GradeTwo.GetComponentInChildren<Text>().text = "抽奖";
                GradeTwo.GetComponent<Image>().sprite = Yellownormal;
            }
            else
            {
                GradeTwo.interactable = false;
                GradeTwo.GetComponentInChildren<Text>().text = "已完成";
                GradeTwo.GetComponent<Image>().sprite = normal;
            }
        }
        else
        {
            onBtnCloseView();
            GTips._instance.ShowInfo("数据不对");
        }
    }

    public void onBtnCloseView()
    {
        MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
    }

    /// <summary>
    /// serialNum 1 selects tier 0; any other value selects tier 1.
    /// </summary>
    public void OnBtnWithDraw(int serialNum)
    {
        if (serialNum == 1)
        {
            if (_dayWithdrawInfos[0].btnStatus == "0")
            {
                GTips._instance.ShowInfo("请继续答题获得提现机会");
            }
            else if (_dayWithdrawInfos[0].btnStatus == "2")
            {
                return;
            }
            else
            {
                MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
                Singleton<Lottery_Model>.Ins.recordId = _dayWithdrawInfos[0].recordId;
                MNetManager.GetInstance().GetLotteryConfig();
            }
        }
        else
        {
            if (_dayWithdrawInfos[1].btnStatus == "0")
            {
                GTips._instance.ShowInfo("继续答题可获得抽奖机会");
            }
            else if (_dayWithdrawInfos[1].btnStatus == "2")
            {
                return;
            }
            else
            {
                MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
                Singleton<Lottery_Model>.Ins.recordId = _dayWithdrawInfos[1].recordId;
                MNetManager.GetInstance().GetLotteryConfig();
            }
        }
    }
}
