using System;
using Xunit;
using static GamePlayer;

/// <summary>
/// Money: pin money, the daily withdrawal board, the withdrawal panel, WeChat binding, the my tab and
/// the countdowns. What the user did before this run (answers, videos, draws) is made first through
/// the server's own paths, from the same phone.
/// </summary>
public class MoneyTests
{
    const string Page = "Canvas/UIViewFather/Pages/OneView/";
    const string Pop = "Canvas/UIViewFather/POPUP_VIEW/";
    const string Panel = Pop + "Pop_WithDraw/";
    const string Pie = Pop + "Pop_ProPie_LHQ/";
    const string Board = Pop + "Pop_DaliyWithDrawView/";
    const string My = "Canvas/Full_MyMainUI(Clone)/";
    /// <summary>
    /// Line returns the first line matching this path, so checks on Item read the first withdrawal
    /// tier on the my tab.
    /// </summary>
    const string Item = My + "Amounts/Formal/Item(Clone)";
    const string Tip = "Canvas/Tips/Node/Text";
    /// <summary>
    /// Opens the red-packet group page from the answering page and taps its Withdraw button to
    /// reach the withdrawal panel.
    /// </summary>
    const string ToPanel = "wait 3\nclick " + Page + "RedGroup\nwait 1\nclick Canvas/UIViewFather/FULLSCREEN_VIEW/Full_MyRedGroup/Withdraw\nwait 1\n";
    const string ToMy = "wait 3\nclick Canvas/UIViewFather/BottomMenu/My\nwait 1\n";
    /// <summary>
    /// Written to the data folder's device_id file and sent as device_id in each seeded post, so
    /// the seeded history belongs to this player.
    /// </summary>
    const string Device = "money-phone";

    /// <summary>
    /// Runs the script on a phone whose user first made right answers, doubled ones after a video and
    /// draws; in group B when another phone registered first. A later part is sent two seconds after
    /// the first screen, for countdowns that follow the clock.
    /// </summary>
    internal static string Play(string script, int right = 0, int doubled = 0, string draw = null, bool groupB = false, string later = null) =>
        RunAfter(Device, post =>
        {
            // When groupB is set, another phone registers first, so this phone registers second
            // and lands in group B.
            if (groupB) post("/app_login/api/v1/register", "", "other-phone");
            post("/app_login/api/v1/register", "", null);
            // Each pass of the loop posts one right answer through the mission submit path.
            for (int i = 0; i < right; i++) post("/mission/api/v1/submit", ",\"missionId\":\"answer_correct_reward\",\"quesResult\":\"1\"", null);
            // A single video finish is posted before the doubled answers whenever there are any,
            // and each doubled answer then carries multi 2.
            if (doubled > 0) post("/video/api/v1/finish", ",\"missionId\":\"watch\"", null);
            for (int i = 0; i < doubled; i++) post("/mission/api/v1/submit", ",\"missionId\":\"answer_correct_reward\",\"quesResult\":\"1\",\"multi\":\"2\"", null);
            // When given, draw is sent as the luckRecordId of one draw.
            if (draw != null) post("/luckDraw/api/v1/doLuckDraw", ",\"luckRecordId\":\"" + draw + "\"", null);
        }, script, later);

    /// <summary>
    /// Returns what follows " text=" in the object's line, quotes included, or null when the object
    /// is not shown; the line must carry a text field, or indexing the split throws.
    /// </summary>
    static string Text(string[] screen, string path) => Line(screen, path)?.Split(" text=")[1];

    [Fact]
    public void PinMoneyShowsItsProgressBindsWeChatThenWithdrawsAndRefusesBelowThreeThousandCoins()
    {
        // Three doubled answers give 3 × 1000 = 3000 coins, the full amount; the first BtnTx tap
        // binds and the second withdraws, and reopening the pie and tapping again shows the empty
        // pie and the refusal.
        var s = Screens(Play("wait 3\nclick " + Page + "PinMoney\nwait 1\nscreen\nclick " + Pie + "BtnTx\nwait 1\nscreen\nclick " + Pie + "BtnTx\nwait 1\nscreen\n"
            + "click " + Page + "PinMoney\nwait 1\nclick " + Pie + "BtnTx\nwait 0.5\nscreen\n", right: 1, doubled: 3));
        Assert.Equal("\"3000\"", Text(s[0], Pie + "Coins"));
        Assert.Equal("\"约0.30元\"", Text(s[0], Pie + "Balance"));
        Assert.Contains("slider=3000/3000", Line(s[0], Pie + "Slider"));
        Assert.Equal("\"100%\"", Text(s[0], Pie + "Slider/Percent"));
        Assert.Equal("\"绑定成功\"", Text(s[1], Tip));
        // The binding leaves its log line in the player's standard error.
        Assert.Contains("mmmmmm去绑定微信999", Errors);
        Assert.Equal("\"恭喜您，额外零花钱提现成功~\"", Text(s[2], Tip));
        Assert.Null(Line(s[2], Pie + "BtnTx"));
        Assert.Equal("\"0\"", Text(s[3], Pie + "Coins"));
        Assert.Equal("\"3000金币即可提现0.3元,还差3000金币\"", Text(s[3], Pie + "Slider/Text"));
        Assert.Equal("\"您的金额不足,看广告继续赚钱哦~\"", Text(s[3], Tip));
    }

    [Fact]
    public void DailyBoardShowsBothGradesTipsOnTheUnreachedOneAndOpensTheLotteryOnTheOpenOne()
    {
        // Tapped twice, closed and opened again at once, the board is shown once and stays.
        var s = Screens(Play("wait 3\nclick " + Page + "DayBoard\nclick " + Page + "DayBoard\nwait 1\nclick " + Board + "Close\nclick " + Page + "DayBoard\nwait 1\nscreen\nclick " + Board + "Two/Btn\nwait 0.5\nscreen\nclick " + Board + "One/Btn\nwait 1\nscreen\n", right: 10));
        // Ten seeded right answers fill the first grade (10/10) and reach a third of the second
        // (10/30).
        Assert.Equal("\"<color=red>10</color>/10   今日答对10题可抽奖提现\"", Text(s[0], Board + "One/Text"));
        Assert.Equal("\"抽奖\"", Text(s[0], Board + "One/Btn/Text"));
        Assert.Contains("sprite=Yellownormal [button]", Line(s[0], Board + "One/Btn"));
        Assert.Equal("\"<color=red>10</color>/30   今日答对30题可抽奖提现\"", Text(s[0], Board + "Two/Text"));
        Assert.Equal("\"提现\"", Text(s[0], Board + "Two/Btn/Text"));
        Assert.Contains("sprite=normal [button]", Line(s[0], Board + "Two/Btn"));
        Assert.Equal("\"继续答题可获得抽奖机会\"", Text(s[1], Tip));
        // Tapping the reached grade closes the board and opens the lottery.
        Assert.Null(Line(s[2], Board + "One"));
        Assert.NotNull(Line(s[2], Pop + "Pop_Lottery/BtnDraw"));
    }

    [Fact]
    public void PanelListsTiersInOrderWithdrawsTheFirstAfterBindingThenRefusesTheNextWithTheServersMessage()
    {
        // screens[0] is the panel as opened and screens[1] comes after tapping tier 1; screens[2]
        // follows two withdraw taps, screens[3] the reopening, screens[4] and [5] the tap on tier
        // 0 and a withdraw, screens[6] shows the rules and screens[7] the record.
        var s = Screens(Play(ToPanel + "screen\nclick " + Panel + "New/Tiers/gears1\nwait 0.5\nscreen\nclick " + Panel + "BtnWithdraw\nwait 1\n"
            + "click " + Panel + "BtnWithdraw\nwait 1\nscreen\nwait 2\nclick Canvas/UIViewFather/FULLSCREEN_VIEW/Full_MyRedGroup/Withdraw\nwait 1\nscreen\n"
            + "click " + Panel + "New/Tiers/gears0\nwait 0.5\nscreen\nclick " + Panel + "BtnWithdraw\nwait 1\nscreen\n"
            + "click " + Panel + "BtnRule\nwait 0.5\nscreen\nclick " + Pop + "Pop_WithDrawRule/Close\nclick " + Panel + "BtnRecord\nwait 1\nscreen\n", right: 1));
        // One right answer shows here as 3000, about 0.30 yuan, the first tier's amount.
        Assert.Equal("\"3000\"", Text(s[0], Panel + "Money"));
        Assert.Equal("\"约0.30元\"", Text(s[0], Panel + "AboutMoney"));
        Assert.Null(Line(s[0], Panel + "Old"));
        string[] amounts = { "0.3元", "1元", "5元", "300元" };
        for (int i = 0; i < 4; i++) Assert.Equal("\"" + amounts[i] + "\"", Text(s[0], Panel + "New/Tiers/gears" + i + "/Amount"));
        Assert.Contains("sprite=Select btn", Line(s[0], Panel + "New/Tiers/gears0"));
        Assert.Equal("\"请完成上一挡提现金额\"", Text(s[1], Tip));
        // In this group a later tier cannot be chosen while the first one is undone, so the
        // selection stays on tier 0.
        Assert.Contains("sprite=Select btn", Line(s[1], Panel + "New/Tiers/gears0"));
        Assert.Equal("\"已提交成功，最快30秒到账，请注意查收。\"", Text(s[2], Tip));
        Assert.Null(Line(s[2], Panel + "BtnWithdraw"));
        // Opened again, the used tier is skipped and the next one is chosen without a refusal.
        Assert.Equal("\"0\"", Text(s[3], Panel + "Money"));
        Assert.Contains("sprite=Select btn", Line(s[3], Panel + "New/Tiers/gears1"));
        Assert.Null(Line(s[3], Tip));
        Assert.Equal("\"该金额已提现,请继续其他金额提现\"", Text(s[4], Tip));
        // Choosing the used tier is refused, and Need shows 3, matching the three-day login
        // refusal in screens[5].
        Assert.Equal("\"3\"", Text(s[4], Panel + "New/Need"));
        Assert.Equal("\"累计登录3天才可提现1元\"", Text(s[5], Tip));
        Assert.NotNull(Line(s[6], Pop + "Pop_WithDrawRule/NewRule"));
        Assert.Null(Line(s[6], Pop + "Pop_WithDrawRule/OldRule"));
        Assert.Equal("\"已到账\"", Text(s[7], Pop + "Pop_WithDrawRecord/List/Row(Clone)/Right"));
        Assert.StartsWith("\"<color=#E64438>0.3元</color>\\n", Text(s[7], Pop + "Pop_WithDrawRecord/List/Row(Clone)/Left"));
    }

    [Fact]
    public void PanelOfGroupBLetsAnyTierBeChosenShowsTheOldRuleAndTheGradeRefusal()
    {
        // Tier 2 is tapped right after the panel opens and no refusal follows; two withdraw taps
        // then run into the level rule.
        var s = Screens(Play(ToPanel + "click " + Panel + "Old/Tiers/gears2\nclick " + Panel + "BtnRule\nwait 0.5\nscreen\nclick " + Pop + "Pop_WithDrawRule/Close\n"
            + "click " + Panel + "BtnWithdraw\nwait 1\nclick " + Panel + "BtnWithdraw\nwait 1\nscreen\n", right: 1, groupB: true));
        Assert.Null(Line(s[0], Panel + "New"));
        Assert.Contains("sprite=Select btn", Line(s[0], Panel + "Old/Tiers/gears2"));
        Assert.Contains("sprite=normal btn", Line(s[0], Panel + "Old/Tiers/gears0"));
        Assert.Null(Line(s[0], Tip));
        Assert.NotNull(Line(s[0], Pop + "Pop_WithDrawRule/OldRule"));
        Assert.Null(Line(s[0], Pop + "Pop_WithDrawRule/NewRule"));
        // The 5 yuan tier needs level 10, and the my tab shows a seeded user like this one at LV1.
        Assert.Equal("\"等级达到10级才可提现5元\"", Text(s[1], Tip));
    }

    [Fact]
    public void MyTabShowsTheAccountBindsWithdrawsShowsLoginAndGradeRefusalsRecordsAndSettings()
    {
        // screens[0] is the my tab and screens[1] and [2] follow the first and second Tx taps;
        // screens[3] and [4] follow picking items #2 and #3 and tapping Tx, screens[5] shows the
        // record and then the settings, and screens[6] comes after leaving the settings.
        var s = Screens(Play(ToMy + "screen\nclick " + My + "Tx\nwait 1\nscreen\nclick " + My + "Tx\nwait 2\nscreen\n"
            + "click " + Item + "#2\nclick " + My + "Tx\nwait 1\nscreen\n"
            + "click " + Item + "#3\nclick " + My + "Tx\nwait 1\nscreen\nclick " + My + "Record\nwait 1\nclick " + My + "Set\nwait 1\nscreen\n"
            + "click Canvas/UIViewFather/FULLSCREEN_VIEW/Full_SetView/Back\nwait 0.5\nscreen\n", right: 1));
        // One right answer is worth 0.3 yuan, the same as the first tier item.
        Assert.Equal("\"0.3元\"", Text(s[0], My + "Money"));
        Assert.Equal("\"100001\"", Text(s[0], My + "Id"));
        Assert.Equal("\"LV1\"", Text(s[0], My + "Lv"));
        Assert.Equal("\"今日答对10题可抽奖提现\"", Text(s[0], My + "Lottery/One/Hind"));
        // The sliders set the one seeded right answer against the 10 and 30 that each grade needs.
        Assert.Contains("slider=1/10", Line(s[0], My + "Lottery/One/Slider"));
        Assert.Contains("slider=1/30", Line(s[0], My + "Lottery/Two/Slider"));
        Assert.Equal("\"0.3元\"", Text(s[0], Item + "/Moneys"));
        Assert.Contains("sprite=Select btn", Line(s[0], Item));
        Assert.NotNull(Line(s[0], Item + "/hand"));
        Assert.Contains("scale=1.2", Line(s[0], My + "Bottom/My"));
        Assert.Equal("\"绑定成功\"", Text(s[1], Tip));
        Assert.Matches("sprite=http://127.0.0.1:\\d+/static/blank.png", Line(s[1], My + "Head"));
        Assert.Equal("\"已提交成功，最快30秒到账，请注意查收。\"", Text(s[2], Tip));
        Assert.Equal("\"0元\"", Text(s[2], My + "Money"));
        Assert.Contains("[button disabled]", Line(s[2], Item));
        Assert.Equal("\"【已累计登录天数】1天\"", Text(s[3], My + "Tips/One/TxtDay"));
        // One login day so far, out of the three this tier needs.
        Assert.Contains("slider=1/3", Line(s[3], My + "Tips/One/Slider"));
        Assert.Null(Line(s[4], My + "Tips/One"));
        Assert.Equal("\"【当前个人等级】：1\"", Text(s[4], My + "Tips/Two/TxtTS"));
        Assert.Equal("\"等级达到10级即可提现\"", Text(s[4], My + "Tips/Two/Txt2XFTS"));
        Assert.Equal("\"已到账\"", Text(s[5], Pop + "Pop_WithDrawRecord/List/Row(Clone)/Right"));
        Assert.Contains("[button]", Line(s[5], "Canvas/UIViewFather/FULLSCREEN_VIEW/Full_SetView/ZhuXiao"));
        Assert.Null(Line(s[6], "Canvas/UIViewFather/FULLSCREEN_VIEW/Full_SetView"));
    }

    [Fact]
    public void LotteryAndWithdrawalChanceCountdownsTickOnTheMyPageAndShowInTheLotteryPopup()
    {
        // draw seeds one draw before launch; the later part runs two seconds after the first
        // screen and waits 1.5 s more, so each countdown must show a different time in s[1].
        var output = Play(ToMy + "screen\n", right: 10, draw: "1001",
            later: "wait 1.5\nscreen\nclick " + My + "Lottery/One/Btn\nwait 1.5\nscreen\n");
        var s = Screens(output);
        const string Time = "\"本次抽奖机会即将失效，剩余<color=red>\\d\\d:\\d\\d</color>\"";
        Assert.Matches(Time, Text(s[0], My + "Lottery/One/Time"));
        Assert.Matches(Time, Text(s[1], My + "Lottery/One/Time"));
        Assert.NotEqual(Text(s[0], My + "Lottery/One/Time"), Text(s[1], My + "Lottery/One/Time"));
        Assert.Equal("\"0.3元\"", Text(s[0], Item + "/Moneys"));
        Assert.Matches("\"\\d\\d:\\d\\d\"", Text(s[0], Item + "/ZS/Text"));
        Assert.NotEqual(Text(s[0], Item + "/ZS/Text"), Text(s[1], Item + "/ZS/Text"));
        // The lottery popup opened from the my tab also shows the withdrawal chance's expiry
        // countdown.
        Assert.Matches("\"本次提现机会即将失效，剩余 <color=red>\\d\\d:\\d\\d</color>\"", Text(s[2], Pop + "Pop_Lottery/Expire/Text"));
    }
}
