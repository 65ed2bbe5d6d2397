/*
 * Shows the result of a finished lottery draw and decides where the user goes next. OnEnable fills
 * the amount and prize-type texts from the draw stored in Lottery_Model, so that result must be
 * set before the panel is enabled. Both buttons broadcast MRequestAnswerViewInfo and then route by
 * Model_Singleton.TheMbName ("MyMain" or "TaskUI"). Routing closes the full-screen windows and
 * asks MNetManager to refresh the matching data, and both buttons end by hiding the current
 * pop-up.
 */
using UnityEngine;
using UnityEngine.UI;

public class LotterGetMoney : MonoBehaviour
{
    public Button BtnOk;
    public Button BtnClouse;
    public Text txt;
    public Text TypeTxt;

    private void OnEnable()
    {
        // drawNum is shown as given, followed by the unit 元 at rich-text size 30; for example "5"
        // displays as 5 with a smaller 元.
        txt.text = Singleton<Lottery_Model>.Ins.GetLotterOkayData().drawNum + "<size=30>元</size>";

        // A drawType of 1 requests the money config as soon as the panel appears, and requests it
        // again on confirm.
        if (Singleton<Lottery_Model>.Ins.GetLotterOkayData().drawType == 1)
        {
            MNetManager.GetInstance().Get_GetMoney_Config();
        }
        TypeTxt.text = "恭喜获得" + Singleton<Lottery_Model>.Ins.GetLotterOkayData().drawTypeDesc;
    }

    void Start()
    {
        BtnOk.onClick.AddListener(() =>
        {
            MEventControl.MRequestAnswerViewInfo.BroadCastEvent();
            // For drawType 1 the main page is always the target, and TheMbName is set to "MyMain"
            // so later code that reads it sees that page. Other types play the correct-answer
            // effect and return to whichever page TheMbName names. Any other name closes no
            // windows and only hides the pop-up.
            if (Singleton<Lottery_Model>.Ins.GetLotterOkayData().drawType == 1)
            {
                Singleton<UIManager>.Ins.ClouseAllWindows(UI_Layer._FullScreen);
                MNetManager.GetInstance().Get_GetMoney_Config();
                MNetManager.GetInstance().GetMyInfo_Config();
                Singleton<Model_Singleton>.Ins.TheMbName = "MyMain";
            }
            else
            {
                MEventControl.MShowAnswerRightEffet.BroadCastEvent();
                if (Singleton<Model_Singleton>.Ins.TheMbName == "MyMain")
                {
                    Singleton<UIManager>.Ins.ClouseAllWindows(UI_Layer._FullScreen);
                    MNetManager.GetInstance().Get_GetMoney_Config();
                    MNetManager.GetInstance().GetMyInfo_Config();
                }
                if (Singleton<Model_Singleton>.Ins.TheMbName == "TaskUI")
                {
                    Singleton<UIManager>.Ins.ClouseAllWindows(UI_Layer._FullScreen);
                    MNetManager.GetInstance().GetTaskConfig();
                }
            }

            MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP,UI_Effect_Enum.NORMAL);
        });

        BtnClouse.onClick.AddListener(() =>
        {
            MEventControl.MRequestAnswerViewInfo.BroadCastEvent();
            if (Singleton<Model_Singleton>.Ins.TheMbName == "MyMain")
            {
                Singleton<UIManager>.Ins.ClouseAllWindows(UI_Layer._FullScreen);
                MNetManager.GetInstance().Get_GetMoney_Config();
                MNetManager.GetInstance().GetMyInfo_Config();
            }
            if (Singleton<Model_Singleton>.Ins.TheMbName == "TaskUI")
            {
                Singleton<UIManager>.Ins.ClouseAllWindows(UI_Layer._FullScreen);
                MNetManager.GetInstance().GetTaskConfig();
            }
            MUIViewManager.GetInstance().Hide_Current_UIView(UI_Enum.POP, UI_Effect_Enum.NORMAL);
        });
    }

    void Update()
    {

    }
}
