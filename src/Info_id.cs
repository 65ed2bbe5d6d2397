/// <summary>
/// Message names for MessageManager.
/// </summary>
public enum Info_id
{
    /// <summary>
    /// Members take implicit values counted from 0 in declaration order, so inserting or reordering
    /// one renumbers every member after it.
    /// </summary>
    CountDown_Lottery,
    G_ShowTips,
    GetMoney,
    HideTxSm,
    Lottery_DJS,
    Main_LaterData,
    MyForeDJS,
    SHow_Lottery,
    Scholarship_List,
    Scholarship_Money,
    ShowTaskTop,
    Show_AllMoney,
    ShuaXinMyMain,
    SignIn_Slider,
    TanchuTXSM,
    TaskYS,
}
