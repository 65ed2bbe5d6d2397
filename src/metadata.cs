/*
 * Plain data classes that a JSON mapper fills from server replies: RootObject wraps a msg, a code
 * and one Data object, and Data gathers the fields of many different replies in one flat class,
 * with nested lists of item classes. The item classes then flow into UI components, such as
 * FloatCoinListItem into SuspendRedPacket.OnSetSuspend and DataListItem into
 * WithDrawAmountOfChoose.SetBtn. The property names are the JSON keys, so renaming one stops that
 * value from being read.
 */
using System.Collections.Generic;


/// <summary>
/// A reply is read into RootObject first, as MUserUseEventTest does with
/// LitJson.JsonMapper.ToObject, and its payload is reached through data.
/// </summary>
public class RootObject
{
    public string msg { get; set; }

    public int code { get; set; }

    public Data data { get; set; }
}

/// <summary>
/// Nested inside Data through its wechat property; sex is its only numeric field.
/// </summary>
public class Wechat
{
    public string appid { get; set; }

    public string city { get; set; }

    public string country { get; set; }

    public string headimgurl { get; set; }

    public string nickname { get; set; }

    public string openid { get; set; }

    public string province { get; set; }

    public int sex { get; set; }

    public string unionid { get; set; }
}

/// <summary>
/// Any one reply sets only some of these properties. The rest keep their C# defaults (null for
/// strings and lists, 0 for numbers, false for bools), so readers must check a list for null before
/// using it.
/// </summary>
public class Data
{
    public string avatar { get; set; }

    /// <summary>
    /// cash is text here, while current_cash further down is a float, so the two are read
    /// differently.
    /// </summary>
    public string cash { get; set; }

    public int gender { get; set; }

    public string phone { get; set; }

    public Wechat wechat { get; set; }

    public int coin { get; set; }

    public string device_id { get; set; }

    public bool has_withdrawn { get; set; }

    public string id { get; set; }

    public string installed_at { get; set; }

    public string invitation_code { get; set; }

    public string inviter_id { get; set; }

    public bool is_new { get; set; }

    public string name { get; set; }

    public string newUserReward { get; set; }

    public string parent_invite_code { get; set; }

    public string shareImage { get; set; }

    public string wechat_appid { get; set; }

    public string wechat_bound_at { get; set; }

    public string wechat_openid { get; set; }

    public List<CarouselMessageItem> carouselMessage { get; set; }

    public string userGroup { get; set; }

    public List<DayWithdrawInfos> dayWithdrawInfos { get; set; }

    public string dayTips { get; set; }

    public bool pinMoney { get; set; }

    public bool pinMoneyBtnStatus { get; set; }

    public string pinMoneyCash { get; set; }

    public string pinMoneyCashDelta { get; set; }

    public string rewardTips { get; set; }

    public bool showPopUps { get; set; }

    public string pinMoneyTips { get; set; }

    public bool canWithdraw { get; set; }

    public List<FloatCoinListItem> floatCoinList { get; set; }

    /// <summary>
    /// isNew and is_new are separate keys and are filled independently.
    /// </summary>
    public bool isNew { get; set; }

    public string tips { get; set; }

    /// <summary>
    /// target is a string here but an int in QuesCorrectRewardInfoDto and DayWithdrawInfos.
    /// </summary>
    public string target { get; set; }

    public string answer { get; set; }

    public string consecutiveMissionId { get; set; }

    public float consecutiveRate { get; set; }

    public string consecutiveTips { get; set; }

    public int consecutiveCount { get; set; }

    public int correctCount { get; set; }

    public string currentLevel { get; set; }

    public List<Optionals> optionals { get; set; }

    public QuesCorrectRewardInfoDto quesCorrectRewardInfoDto { get; set; }

    public string topic { get; set; }

    public string voice { get; set; }

    public string bonus { get; set; }

    public bool hasReward { get; set; }

    public string missionId { get; set; }

    public string videoMissionId { get; set; }

    public List<string> avatarList { get; set; }

    public string beyond { get; set; }

    public int cash_delta { get; set; }

    public int coin_delta { get; set; }

    public float current_cash { get; set; }

    public int current_coin { get; set; }

    public bool piggyBank { get; set; }

    public Record record { get; set; }

    public int rest_bonus { get; set; }

    public int rest_count { get; set; }

    public bool withdraw { get; set; }

    public bool pinMoneyAnimation { get; set; }

    public bool pinMoneyPop { get; set; }

    /// <summary>
    /// Each DataListItem feeds one WithDrawAmountOfChoose.SetBtn call.
    /// </summary>
    public List<DataListItem> dataList { get; set; }

    public int userCurrency { get; set; }

    public bool videoShow { get; set; }

    public int videoFlag { get; set; }

    public string message { get; set; }

    public int status { get; set; }

    public string withdraw_channel { get; set; }

    public int withdraw_id { get; set; }

    public List<MissionsItem> missions { get; set; }

    /// <summary>
    /// Each RecordsItem supplies the amount, requested_day and status_comment shown by
    /// Title_WithDrawRecord.OnSetText.
    /// </summary>
    public List<RecordsItem> records { get; set; }

    public int today_exchange_rate { get; set; }

    public bool logout { get; set; }

    public bool chat { get; set; }

    public string groupId { get; set; }

    public string groupName { get; set; }

    public string lastId { get; set; }

    public List<ListItem> list { get; set; }

    public string scholarShip { get; set; }

    public bool sign { get; set; }

    public int signDay { get; set; }

    public string currentShip { get; set; }

    public List<ScholarShipDataDtoList> scholarShipDataDtoList { get; set; }

    public string currentRate { get; set; }

    public bool showRate { get; set; }

    public string signRate { get; set; }

    public string deltaShip { get; set; }

    public bool frame { get; set; }

    public string rate { get; set; }

    /// <summary>
    /// A list named data inside Data, so a reply's task list is reached as root.data.data.
    /// </summary>
    public List<TaskData> data { get; set; }

    public string antiAddictionTips { get; set; }

    #region 任务页面
    /// <summary>
    /// The names btnStatus, current and desc here also appear on DayWithdrawInfos; which one is
    /// filled depends on whether the key sits at the data level or inside dayWithdrawInfos.
    /// </summary>
    public string btnStatus { get; set; }

    public int current { get; set; }

    public string desc { get; set; }

    public string missionType { get; set; }

    public bool opportunity { get; set; }

    public string reward { get; set; }

    public int total { get; set; }

    public int consecutiveCoin { get; set; }

    public string errorTips { get; set; }

    public string extTips { get; set; }

    public string gradePercent { get; set; }

    public string percent { get; set; }

    public int rewardCoin { get; set; }

    public int userGrade { get; set; }

    public bool userUpGrade { get; set; }

    #endregion 
}
/// <summary>
/// Entry of Data.list, carrying an avatar, name and message plus a type string.
/// </summary>
public class ListItem
{
    public string avatar { get; set; }

    public string id { get; set; }

    public string message { get; set; }

    public string missionId { get; set; }

    public string name { get; set; }

    public string type { get; set; }
}

/// <summary>
/// Entry of Data.missions; amount is a float here, while RecordsItem.amount is a string.
/// </summary>
public class MissionsItem
{
    public float amount { get; set; }

    public string description { get; set; }

    public string id { get; set; }

    public int limit { get; set; }

    public string text { get; set; }
}

/// <summary>
/// amount and coin are strings, so Title_WithDrawRecord inserts amount into its text without number
/// formatting.
/// </summary>
public class RecordsItem
{
    public string amount { get; set; }

    public string coin { get; set; }

    public string id { get; set; }

    public string pay_remark { get; set; }

    public string requested_day { get; set; }

    public int status { get; set; }

    public string status_comment { get; set; }

    public string user_id { get; set; }

    public string withdraw_channel { get; set; }
}

/// <summary>
/// reward stays a string and is shown as "{reward}元" by WithDrawAmountOfChoose; restCount decides
/// whether that button can be chosen.
/// </summary>
public class DataListItem
{
    public string missionId { get; set; }

    public string reward { get; set; }

    public string tips { get; set; }

    public int needCurrency { get; set; }

    public int restCount { get; set; }
}

/// <summary>
/// Single object under Data.record; bonus is a float and cost an int.
/// </summary>
public class Record
{
    public float bonus { get; set; }

    public string bonus_type { get; set; }

    public int cost { get; set; }

    public string cost_type { get; set; }

    public string executed_at { get; set; }

    public string id { get; set; }

    public string mission_id { get; set; }

    public int multiply { get; set; }

    public string multiply_at { get; set; }

    public string time { get; set; }

    public string user_id { get; set; }
}

/// <summary>
/// Nested under Data; repeats consecutiveMissionId and consecutiveRate, which Data also has at its
/// own level.
/// </summary>
public class QuesCorrectRewardInfoDto
{
    public string consecutiveMissionId { get; set; }

    public float consecutiveRate { get; set; }

    public string tips { get; set; }

    public int target { get; set; }

    public int current { get; set; }

    public string receiveFailureTime { get; set; }

    public string recordId { get; set; }
}

/// <summary>
/// Entry of Data.optionals, two strings per entry.
/// </summary>
public class Optionals
{
    public string optional { get; set; }

    public string part { get; set; }
}

/// <summary>
/// Entry of Data.dayWithdrawInfos; its target is an int.
/// </summary>
public class DayWithdrawInfos
{
    public string btnStatus { get; set; }

    public int current { get; set; }

    public string desc { get; set; }

    public string missionId { get; set; }

    public string recordId { get; set; }

    public int target { get; set; }
}

/// <summary>
/// Entry of Data.carouselMessage with avatar, name and message text.
/// </summary>
public class CarouselMessageItem
{
    public string avatar { get; set; }

    public string message { get; set; }

    public string name { get; set; }
}

/// <summary>
/// reward is an int here, so SuspendRedPacket calls reward.ToString() before handing it to the
/// popup.
/// </summary>
public class FloatCoinListItem
{
    public string missionId { get; set; }

    public int reward { get; set; }

    public string videoMissionId { get; set; }
}

/// <summary>
/// Entry of Data.scholarShipDataDtoList; current and max are ints, while rate and reward are
/// strings.
/// </summary>
public class ScholarShipDataDtoList
{
    public string buttonStatus { get; set; }

    public int current { get; set; }

    public string desc { get; set; }

    public int max { get; set; }

    public string missionId { get; set; }

    public string rate { get; set; }

    public string reward { get; set; }

    public bool showRate { get; set; }
}
