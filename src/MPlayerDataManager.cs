/// <summary>
/// 玩家信息数据 只有数据
/// </summary>
public class MPlayerDataManager
{
    #region 构建

    //内部用
    protected static MPlayerDataManager _instance;

    /// <summary>
    /// 提现总额
    /// </summary>
    public string PinMoneyCash { get; set; }

    /// <summary>
    /// Created on first call and shared by every caller for the rest of the run; the fields only
    /// hold what other code writes into them.
    /// </summary>
    public static MPlayerDataManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new MPlayerDataManager();
        }
        return _instance;
    }
    #endregion


    #region 属性
    public string UserID { get; set; }
    public string UserName { get; set; }

    public string UserHeadUrl { get; set; }
    public string EndLv { get; set; }

    public string userGroup { get; set; }

    /// <summary>
    /// 玩家段位等级
    /// </summary>
    public int UserLv { get; set; }
    /// <summary>
    /// 玩家的金币数量
    /// </summary>
    public float UserGoldNumber { get; set; }
    /// <summary>
    /// 玩家的魔力
    /// </summary>
    public int UserExp { get; set; }

    /// <summary>
    /// 正确次数
    /// </summary>
    public int CorrectCount { get; set; }


    /// <summary>
    /// 头顶文案
    /// </summary>
    public string topTips { get; set; }


    /// <summary>
    /// 下一段位目标
    /// </summary>
    public string nextLvTarget { get; set; }

    /// <summary>
    /// 广告成本值
    /// </summary>
    public string Ecpm { get; set; }
    /// <summary>
    /// 广告平台
    /// </summary>
    public string adPlatform { get; set; }
    /// <summary>
    /// 广告ID
    /// </summary>
    public string adPlatform_ID { get; set; }


    /// <summary>
    /// 广告复活是否需要点击去做
    /// </summary>
    public bool TishiOrFuHuoTouch { get; set; }

    /// <summary>
    /// 当前的小组ID
    /// </summary>
    public string CurrentGroupId { get; set; }


    /// <summary>
    /// 玩家进入关卡后获取的，关卡等级
    /// 即商品等级
    /// </summary>
    public string GateLv { get; set; }

    //是否是新玩家
    public bool IsNewUser { get; set; }


    //是谁请求获取的奖励
    public string WhoSendRequestToGetReward { get; set; }

    /// <summary>
    /// 领取奖励是否有内容
    /// </summary>
    public bool hasReward { get; set; }

    /// <summary>
    /// 领取奖励的任务ID
    /// </summary>
    public string missionId {get;set;}
    #endregion


    #region 方法
    public void SavaUserInfo()
    {
    }

    //段位阶段需求
    private int[] GradeStage = { 50, 100, 150, 200, 300, 400, 500, 600, 700, 800 };
    /// <summary>
    /// Parallel to GradeStage: both have ten entries and are read at index lv-1, so tier 1 is the
    /// first title and a 50 threshold.
    /// </summary>
    private string[] GradeTitle = { "超级萌新", "初窥门路", "渐入佳境", "轻车熟路", "静心沉淀", "小康生活", "风生水起", "闻名一方", "超级土豪", "富可敌国" };

    /// <summary>
    /// lv of 0 or below falls back to the first title; lv must not exceed 10, the table length.
    /// </summary>
    public string GetGradeTitle(int lv)
    {
        if(lv <= 0)
        {
            return GradeTitle[0];
        }

        return GradeTitle[lv-1];
    }

    /// <summary>
    /// Returns the experience a tier needs, e.g. lv 3 gives 150; the same 1..10 range applies.
    /// </summary>
    public int GetGradeStage(int lv)
    {
        if (lv <= 0)
        {
            return GradeStage[0];
        }

        return GradeStage[lv-1];
    }

    /// <summary>
    /// Promotes at most two tiers per call, and only when UserExp is strictly above the threshold.
    /// Example: lv 1 with 170 exp gives lv 2 with 120, then lv 3 with 20. Tier 10, the last in
    /// the tables, is not passed.
    /// </summary>
    public void GetIsLevelUp()
    {
        if(UserLv < GradeStage.Length && GetGradeStage(UserLv) < UserExp)
        {
            UserExp -= GetGradeStage(UserLv);
            UserLv++;

            if (UserLv < GradeStage.Length && GetGradeStage(UserLv) < UserExp)
            {
                UserExp -= GetGradeStage(UserLv);
                UserLv++;
            }
        }
    }
    #endregion
}
