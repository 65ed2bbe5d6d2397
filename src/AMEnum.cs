/*
 * String keys shared across the UI. UIViewName values name the views opened and closed through
 * MUIViewManager, for example Show_UIView(UIViewName.WithDraw, ...). SendAdName values tag an ad
 * or reward flow: the red-packet popup stores one in MPlayerDataManager.WhoSendRequestToGetReward
 * and sends it with MNetManager.Pro_Submit and MADManager.OnShowJiAD. Code matches against the
 * string values, so a field name can differ from its value without effect. AMEnum itself holds
 * nothing.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// Has only an empty parameterless constructor and no members.
/// </summary>
public class AMEnum
{
    public AMEnum()
    {

    }
}
/// <summary>
/// UI 名称
/// </summary>
public static class UIViewName
{
    /// <summary>
    /// Each value must equal the view name that MUIViewManager resolves. Renaming a field is safe,
    /// but changing a value breaks every lookup that uses it.
    /// </summary>
    public static string NewUserHint = "Pop_NewUserHint";
    public static string RectGuidanceController = "RectGuidanceController";
    public static string NewUserReward = "Pop_NewUserReward";
    public static string NewUserWithDraw = "Pop_NewUserWithDraw";
    public static string WithDraw = "Pop_WithDraw";
    public static string WithDrawRule = "Pop_WithDrawRule";
    public static string WithDrawRecord = "Pop_WithDrawRecord";
    /// <summary>
    /// 领取红包
    /// </summary>
    public static string ToReceiveRedPacket = "Pop_AnswerRightRedPacket";

    /// <summary>
    /// The red-packet variants all share the "Pop_AnswerRightRedPacket" prefix with a source
    /// suffix, and each is a separate view name.
    /// </summary>
    public static string ToReceiveRedPacket_XuanFu = "Pop_AnswerRightRedPacket_XuanFu";

    public static string ToReceiveRedPacket_TianJiang = "Pop_AnswerRightRedPacket_TianJiang";

    public static string ToReceiveRedPacket_ZaiXian = "Pop_AnswerRightRedPacket_ZaiXian";

    public static string ToReceiveRedPacket_LiaoTian = "Pop_AnswerRightRedPacket_LiaoTian";

    public static string ToReceiveRedPacket_LianDui = "Pop_AnswerRightRedPacket_LianDui";
    /// <summary>
    /// 策略奖励
    /// </summary>
    public static string UserRewardPage = "Pop_UserReward";

    /// <summary>
    /// The value differs from the field name; callers get "Pop_WrongAnswerToResurgence".
    /// </summary>
    public static string WrongAnswer = "Pop_WrongAnswerToResurgence";

    public static string ZhuXiao = "Pop_ZhuXiao";

    public static string BarragePer = "BarragePer";

    /// <summary>
    /// 红包详情页
    /// </summary>
    public static string RedPacketFullView = "Full_MyRedGroup";

    public static string SettingFullView = "Full_SetView";

    /// <summary>
    /// Const entries are compile-time constants and can appear in switch cases. The static ones are
    /// mutable fields that any code could reassign at runtime.
    /// </summary>
    public const string PoP_Lottery = "Pop_Lottery";
    public const string Pop_TaskGetmoney = "Pop_TaskGetmoney";

    /// <summary>
    /// The value is spelled "Daliy", which matches the PopDaliyWithDrawView class name. Keep it as
    /// is.
    /// </summary>
    public static string DailyWithDraw = "Pop_DaliyWithDrawView";

    public const string PopProPie = "Pop_ProPie";
    public const string PopProLHQ = "Pop_ProPie_LHQ";

    public const string Pop_ATask = "PoP_Acorrect";
    public const string Pop_BTask = "PoP_Bcorrect";
    public const string Pop_ABTask = "PoP_ABcorrect";

    public static string ProAnswerRight = "Pop_proAnswerRight";
    public static string ProGetReward = "Pop_ProGetReward";
}
/// <summary>
/// 请求广告时给后台的表示
/// </summary>
public static class SendAdName
{

    /// <summary>
    /// 新手任务
    /// </summary>
    public static string xinren = "xinren";

    /// <summary>
    /// 解锁提示
    /// </summary>
    public static string TiShi = "TiShiAD";


    /// <summary>
    /// 连对冲刺
    /// </summary>
    public static string LianDui = "LianDuiAD";


    /// <summary>
    /// 悬浮红包
    /// </summary>
    public static string XuanFuHongBao = "XuanFuAD";

    /// <summary>
    /// 回答正确
    /// </summary>
    public static string HuiDaZhengQue = "HuiDaZhengQueAD";

    /// <summary>
    /// 在线红包复活
    /// </summary>
    public static string FuHuo = "FuHuoAD";

    /// <summary>
    /// 天降红包
    /// </summary>
    public static string TianJiangHongBao = "TianJiangHongBaoAD";

    /// <summary>
    /// 在线红包
    /// </summary>
    public static string ZaiXianHongBao = "ZaiXianHongBaoAD";

    /// <summary>
    /// 红包群
    /// </summary>
    public static string HonbBaoQun = "HongBaoQunAD";

    /// <summary>
    /// 答对
    /// </summary>
    public static string DaDui = "DaDuiAD";

    /// <summary>
    /// 奖学金答对
    /// </summary>
    public static string JiangXUeJin = "JiangXUeJinAD";

    /// <summary>
    /// 怪兽来袭答对
    /// </summary>
    public static string ProDaDui = "ProDaDuiAD";

    ///<summary>
    /// 任务奖励答对
    /// </summary>
    public static string RenWuJiangli = "RenWuJiangliAD";
}
