/*
 * Central registry of shared events: each static field is one MEvent instance, created once when
 * the class is first used, that senders call BroadCastEvent on and receivers subscribe to. The
 * generic arguments fix the payload each handler must accept. Because the fields are static,
 * handlers stay attached across scene changes until removed or released; MEventUIAutoRelease
 * releases its handles when its object is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 事件管理类
/// </summary>
public class MEventControl
{
    /// <summary>
    /// Parameterless events: BroadCastEvent calls the stored Action only when one is set, so
    /// broadcasting with no handlers does nothing.
    /// </summary>
    public static MEvent MGameStart = new MEvent();
    public static MEvent MSdkInit = new MEvent();
    public static MEvent MADInit = new MEvent();
    public static MEvent MADInitDefaulOVer = new MEvent();
    public static MEvent MNewUserHint = new MEvent();
    public static MEvent MRefeshView = new MEvent();
    public static MEvent MShowAnswerRightEffet = new MEvent();

    public static MEvent MSuspendEffet = new MEvent();

    public static MEvent MRequestNextQuestion = new MEvent();
    public static MEvent MRequestAnswerViewInfo = new MEvent();
    public static MEvent MToChooseAgain = new MEvent();
    public static MEvent MVideoFinsh = new MEvent();
    public static MEvent MTiShiVideoFinsh = new MEvent();
    public static MEvent MLianDuiVideoFinsh = new MEvent();
    public static MEvent MXuanFuHongBaoVideoFinsh = new MEvent();
    public static MEvent MDaDuiHongBaoVideoFinsh = new MEvent();
    public static MEvent MZaiXianHongBaoVideoFinsh = new MEvent();
    public static MEvent MTianJiangHongBaoVideoFinsh = new MEvent();
    public static MEvent MFuHuoVideoFinsh = new MEvent();
    public static MEvent MHongBaoQunVideoFinsh = new MEvent();
    public static MEvent H_JiangXueJin = new MEvent();
    public static MEvent H_RenWuJIangLi = new MEvent();
    public static MEvent MProDaDuiVideoFinsh = new MEvent();

    public static MEvent MADDjs = new MEvent();
    /// <summary>
    /// From here each event carries one argument of the declared type, passed unchanged to the
    /// handler delegate.
    /// </summary>
    public static MEvent<bool> MLoadingIsShow = new MEvent<bool>();
    public static MEvent<int> MShowAnswerView = new MEvent<int>();
    public static MEvent<int> MAgreeXy = new MEvent<int>();
    public static MEvent<bool> MShowAnswerRightEffetButtonCanTouch = new MEvent<bool>();
    /// <summary>
    /// Carries the index a WithDrawAmountOfChoose button received in SetBtn, sent from its
    /// OnBtnCLick.
    /// </summary>
    public static MEvent<int> MWithDrawMoneyBtnTouch = new MEvent<int>();
    public static MEvent<int> MTestInt = new MEvent<int>();
    public static MEvent<string> MTestString = new MEvent<string>();
    public static MEvent<bool> MTestBool = new MEvent<bool>();
    /// <summary>
    /// Arrays and lists are reference payloads, so a handler that modifies one changes the sender's
    /// object too.
    /// </summary>
    public static MEvent<int[]> MTesIntArray = new MEvent<int[]>();
    /// <summary>
    /// Payload is the already parsed RootObject response type from metadata.cs, unlike the string
    /// events further down.
    /// </summary>
    public static MEvent<RootObject> MTestCustomTwo = new MEvent<RootObject>();
    public static MEvent<List<string>> MTestII = new MEvent<List<string>>();
    /// <summary>
    /// Its handler in MUserUseEventTest reads the string as JSON into RootObject through LitJson
    /// and ignores null.
    /// </summary>
    public static MEvent<string> MApiBack_One = new MEvent<string>();
    /// <summary>
    /// Vector3 payloads; the event itself does not say whether the position is local or world, so
    /// sender and receiver must agree.
    /// </summary>
    public static MEvent<Vector3> MRedPPos = new MEvent<Vector3>();
    public static MEvent<Vector3> MGoldIconPos = new MEvent<Vector3>();
    public static MEvent<GameObject> MEndPosChange = new MEvent<GameObject>();
    /// <summary>
    /// This group passes a single string each; the events do not parse it, so sender and handler
    /// must agree on its format.
    /// </summary>
    public static MEvent<string> MUpdateMoney = new MEvent<string>();
    public static MEvent<string> MRegiset = new MEvent<string>();
    public static MEvent<string> MBind = new MEvent<string>();
    public static MEvent<string> MBindTwo = new MEvent<string>();
    public static MEvent<string> MUnBind = new MEvent<string>();
    public static MEvent<string> MPage = new MEvent<string>();
    public static MEvent<string> MAnswerInfo = new MEvent<string>();
    public static MEvent<string> MAnswerFinish = new MEvent<string>();
    public static MEvent<string> MConsecutive = new MEvent<string>();
    public static MEvent<string> Msubmit = new MEvent<string>();
    public static MEvent<string> MsubmitNew = new MEvent<string>();
    public static MEvent<string> MWithDrawList = new MEvent<string>();
    public static MEvent<string> MWithDrawGetInfo = new MEvent<string>();
    public static MEvent<string> H_GetTheMoney = new MEvent<string>();
    public static MEvent<string> MLogout = new MEvent<string>();
    public static MEvent<string> MVideoFinish = new MEvent<string>();
    public static MEvent<string> MVideoFinishTeShu = new MEvent<string>();
    public static MEvent<string> MChatNews = new MEvent<string>();
    public static MEvent<string> MChatChat = new MEvent<string>();
    public static MEvent<string> M_Reward_Config = new MEvent<string>();
    public static MEvent<string> H_OpenGame = new MEvent<string>();
    public static MEvent<string> H_ScholarshipModel = new MEvent<string>();
    public static MEvent<string> H_SignInPhone = new MEvent<string>();
    public static MEvent<string> H_SignInSave = new MEvent<string>();
    public static MEvent<string> H_SignInSaveMoney = new MEvent<string>();
    public static MEvent<string> H_TaskConfig = new MEvent<string>();
    public static MEvent<string> H_LotteryConfig = new MEvent<string>();
    public static MEvent<string> H_LotteryOkay = new MEvent<string>();
    public static MEvent<string> H_GetTaskMoney = new MEvent<string>();
    public static MEvent<string> H_GetMyInter_Config = new MEvent<string>();
    public static MEvent<string> H_GetMyMoney_Config = new MEvent<string>();
    public static MEvent<string> H_GetRedDotConfig = new MEvent<string>();
    public static MEvent<string> H_GetBarrageConfig = new MEvent<string>();
    /// <summary>
    /// Multi-argument events: handlers must take the arguments in the declared order, for example
    /// MTestIntThree needs (int, string, bool), as MUserUseEventTest.MTestIntThree does.
    /// </summary>
    public static MEvent<int, int> MTestIntTwo = new MEvent<int, int>();
    public static MEvent<int, string, bool> MTestIntThree = new MEvent<int, string, bool>();
}
