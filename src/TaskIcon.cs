/*
 * Fills one task row from a TaskData and sets the button's action by btnStatus. Status "0" and "2"
 * close the task window and broadcast MShowAnswerView, and "1" stores the task in TaskModel and
 * opens Pop_TaskGetmoney. Status "3" saves the record id in Lottery_Model and requests the lottery
 * config, and any other value only logs.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskIcon : MonoBehaviour
{
    public Button GetMoneyBtn;
    public Text Hint;
    public Text Money;
    public Slider slider;
    public Text plan;
    private string TaskId;
    private string recordId;

    public void Init(TaskData data)
    {
        TaskId = data.missionId;
        // maxValue is set before value, so the slider does not clamp current against an older
        // maximum.
        slider.maxValue = data.total;
        slider.value = data.current;
        Hint.text = data.desc;
        Money.text = data.reward;
        plan.text = data.current + "/" + data.total;
        recordId = data.recordId;
        // Listeners are added without removing earlier ones. TaskMain creates a fresh icon for
        // each row, so each button gets a single listener.
        switch (data.btnStatus)
        {
            case "0":
                GetMoneyBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("H_Images/TaskIma/To finish");
                GetMoneyBtn.onClick.AddListener(() =>
                {
                    Debug.Log("去完成");
                    Debug.Log("<color=red>本操作跳回答题页</color>");
                    Singleton<UIManager>.Ins.ClouseWindows(UINames.UI_Task);
                    MEventControl.MShowAnswerView.BroadCastEvent(0);
                });
                break;

            case "1":
                GetMoneyBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("H_Images/TaskIma/Receive rewards");
                GetMoneyBtn.onClick.AddListener(() =>
                {
                    Debug.Log("领奖励");

                    // The task is stored in TaskModel before the pop-up is shown, so it is already
                    // there when the pop-up opens.
                    Singleton<TaskModel>.Ins.taskData = data;
                    MUIViewManager.GetInstance().Show_UIView("Pop_TaskGetmoney", UI_Enum.POP, UI_Effect_Enum.NORMAL);
                });
                break;

            case "2":
                GetMoneyBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("H_Images/TaskIma/To finish");

                GetMoneyBtn.onClick.AddListener(() =>
                {
                    Debug.Log("提现未达到要求");
                    Singleton<UIManager>.Ins.ClouseWindows(UINames.UI_Task);
                    MEventControl.MShowAnswerView.BroadCastEvent(0);
                });
                break;

            case "3":
                GetMoneyBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("H_Images/TaskIma/Receive rewards");

                GetMoneyBtn.onClick.AddListener(() =>
                {
                    Debug.Log("提现已达到要求");
                    // The record id is saved in Lottery_Model before the lottery config request,
                    // so it is already there for the lottery flow.
                    Singleton<Lottery_Model>.Ins.recordId = data.recordId;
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
    }
}
