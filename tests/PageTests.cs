/*
 * Checks the task, group chat, sign-in, scholarship and settings screens, some on a fresh player
 * through Run and some after RunAfter seeds history for Device. RunAfter posts a registration and
 * the given numbers of right answers and video finishes. It then posts one sign-in per earlier day
 * with the shared server clock moved back, and saves a phone number. SignInWeekTests moves that
 * clock too, so it sits in a collection that does not run in parallel with the others.
 */
using System;
using System.IO;
using Xunit;
using static GamePlayer;

/// <summary>
/// The pages: the tasks tab, the red-packet group chat, the seven-day sign-in, the scholarship and
/// account deletion. What a user did before this run (answers, videos, sign-ins on earlier days) is
/// made first through the server's own paths, from the same phone.
/// </summary>
public class PageTests
{
    const string Page = "Canvas/UIViewFather/Pages/OneView/";
    const string Pop = "Canvas/UIViewFather/POPUP_VIEW/";
    const string Task = "Canvas/Full_UITask(Clone)/";
    const string Chat = "Canvas/UIViewFather/FULLSCREEN_VIEW/Full_MyRedGroup/";
    /// <summary>
    /// Line on this path finds the first message's line, so message checks without a suffix read
    /// the first message.
    /// </summary>
    const string Msg = Chat + "Scroll/Content/MessageBody(Clone)";
    const string Sign = "Canvas/UI_SevenDay_SignIn(Clone)/";
    const string Phone = "Canvas/UI_TelePhoneTips(Clone)/";
    const string School = "Canvas/UI_Scholarship(Clone)/";
    const string Tip = "Canvas/Tips/Node/Text";
    /// <summary>
    /// Launches and closes the new-user hint that a fresh player shows.
    /// </summary>
    const string Start = "wait 3\nclick " + Pop + "Pop_NewUserHint/Btn\nwait 1\n";
    const string Device = "pages-phone";

    /// <summary>Runs the script on a phone whose user first answered, watched videos and signed in on earlier days.</summary>
    internal static string RunAfter(string script, int answers = 0, int videos = 0, int signedDays = 0) =>
        GamePlayer.RunAfter(Device, post =>
        {
            post("/app_login/api/v1/register", "", null);
            for (int i = 0; i < answers; i++) post("/mission/api/v1/submit", ",\"missionId\":\"answer_correct_reward\",\"quesResult\":\"1\"", null);
            for (int i = 0; i < videos; i++) post("/video/api/v1/finish", ",\"missionId\":\"watch\"", null);
            try
            {
                // Signs from the oldest day to yesterday: with signedDays 7 the clock goes back 7
                // days, then 6, down to 1, leaving today unsigned.
                for (int d = signedDays; d > 0; d--)
                {
                    // ClockOffset is static on the server class, so every server in the process
                    // sees the shift; the finally puts it back even when a post throws.
                    GameServer.Server.ClockOffset = TimeSpan.FromDays(-d);
                    post("/act/api/v1/sign", "", null);
                }
            }
            finally { GameServer.Server.ClockOffset = TimeSpan.Zero; }
            // A phone number is saved only when some day was signed; the sign-in week test expects
            // it in the phone-credit popup.
            if (signedDays > 0) post("/act/api/v1/mobile/save", ",\"mobile\":\"13800138000\"", null);
        }, script);

    [Fact]
    public void TasksTabShowsRowsCollectsATaskRewardAndGoesBackToAnswering()
    {
        // screens[0] is the tasks tab and screens[1] and [2] show the reward popup right after the
        // tap and 3 seconds later; screens[3] comes after collecting and screens[4] after tapping
        // the second row.
        var s = Screens(RunAfter("wait 3\nclick Canvas/UIViewFather/BottomMenu/Task\nwait 1\nscreen\nclick " + Task + "List/Row(Clone)#1/Btn\nwait 0.5\nscreen\n"
            + "wait 3\nscreen\nclick " + Pop + "Pop_TaskGetmoney/BtnCollect\nwait 2\nscreen\nclick " + Task + "List/Row(Clone)#2/Btn\nwait 1\nscreen\n", answers: 5));
        Assert.Contains("text=\"0.57元\"", Line(s[0], Task + "Balance/Text"));
        Assert.Contains("text=\"今日答对10题可抽奖提现\"", Line(s[0], Task + "Card/Desc"));
        Assert.Contains("slider=5/10", Line(s[0], Task + "Card/Slider"));
        Assert.Contains("scale=1.2", Line(s[0], Task + "Bottom/Task"));
        // Four rows carry a Hint line, and Line returns the first, so the row checks below read
        // the first row.
        Assert.Equal(4, Array.FindAll(s[0], l => l.StartsWith(Task + "List/Row(Clone)/Hint")).Length);
        Assert.Contains("text=\"答对5题\"", Line(s[0], Task + "List/Row(Clone)/Hint"));
        Assert.Contains("text=\"5/5\"", Line(s[0], Task + "List/Row(Clone)/Plan"));
        Assert.Contains("sprite=Receive rewards", Line(s[0], Task + "List/Row(Clone)/Btn"));
        // The reward popup counts 3-2-1 before its collect button shows.
        Assert.Contains("text=\"+0.05<size=30>元</size>\"", Line(s[1], Pop + "Pop_TaskGetmoney/Money"));
        Assert.Contains("text=\"3\"", Line(s[1], Pop + "Pop_TaskGetmoney/Countdown"));
        Assert.Null(Line(s[1], Pop + "Pop_TaskGetmoney/BtnCollect"));
        Assert.NotNull(Line(s[2], Pop + "Pop_TaskGetmoney/BtnCollect"));
        Assert.Null(Line(s[3], Pop + "Pop_TaskGetmoney"));
        Assert.Contains("text=\"答对5题(已领取)\"", Line(s[3], Task + "List/Row(Clone)/Hint"));
        // Collecting adds the popup's 0.05: 0.57 + 0.05 = 0.62.
        Assert.Contains("text=\"0.62元\"", Line(s[3], Task + "Balance/Text"));
        // A row not yet done goes back to answering.
        Assert.Null(Line(s[4], Task));
        Assert.NotNull(Line(s[4], Page + "BtnA"));
        Assert.Contains("scale=1.2", Line(s[4], "Canvas/UIViewFather/BottomMenu/Answer"));
    }

    [Fact]
    public void TaskRewardByVideoPaysDoubleAndTheTopCardOpensTheLottery()
    {
        // Ten seeded answers finish the first row and reach the lottery card; the reward is taken
        // by video, the pie it opens and its tip are closed, and then the top card is tapped.
        var s = Screens(RunAfter("wait 3\nclick Canvas/UIViewFather/BottomMenu/Task\nwait 1\nclick " + Task + "List/Row(Clone)#1/Btn\nwait 0.5\n"
            + "click " + Pop + "Pop_TaskGetmoney/BtnVideo\nwait 2\nscreen\nclick " + Pop + "Pop_ProPie/BtnMakeMoney\nwait 1\nclick " + Pop + "PoP_Bcorrect/Close\nwait 1\n"
            + "click " + Task + "Card/Btn\nwait 2\nscreen\n", answers: 10));
        Assert.Contains("ADFinshRenWuJiangliAD", Errors);
        Assert.Contains("text=\"1000\"", Line(s[0], Pop + "Pop_ProPie/Coins"));
        Assert.Contains("text=\"答对5题(已领取)\"", Line(s[0], Task + "List/Row(Clone)/Hint"));
        Assert.Contains("text=\"0.94元\"", Line(s[0], Task + "Balance/Text"));
        // The page's refresh after the reward hands the new pin money on to the task page.
        Assert.Contains("text=\"1000\"", Line(s[1], Task + "PinMoney/Countdown"));
        // The pie holds 1000 of the 3000 coins that the 0.3 yuan withdrawal needs, so 3000 − 1000
        // = 2000 remain.
        Assert.Contains("text=\"再攒2000金币可提现0.3元\"", Line(s[1], Task + "PinMoney/Text"));
        Assert.NotNull(Line(s[1], Pop + "Pop_Lottery/BtnDraw"));
    }

    [Fact]
    public void GroupChatShowsMessagesSendsOneWithTheWaitAndTheMissionCardGoesBackToAnswering()
    {
        // With seven seeded answers the first message goes through, where the unseeded user below
        // is refused; the second message, sent a second after the first, is held back.
        var s = Screens(RunAfter("wait 3\nclick " + Page + "RedGroup\nwait 1\nscreen\ntype " + Chat + "Input 大家好\nclick " + Chat + "Send\nwait 1\n"
            + "type " + Chat + "Input 再说一句\nclick " + Chat + "Send\nwait 0.5\nscreen\nclick " + Msg + "#4/Mission\nwait 1\nscreen\n", answers: 7));
        Assert.Contains("text=\"本地同城红包群\"", Line(s[0], Chat + "Title"));
        Assert.Contains("text=\"0.72元\"", Line(s[0], Chat + "Money"));
        Assert.Contains("text=\"欢迎来到答题红包群，每天答题领红包！\"", Line(s[0], Msg + "/Word/Text"));
        Assert.Contains("sprite=http", Line(s[0], Msg + "/Head"));
        // Four messages show a Name line when the chat opens.
        Assert.Equal(4, Array.FindAll(s[0], l => l.StartsWith(Msg + "/Name")).Length);
        Assert.Contains(s[1], l => l.StartsWith(Msg + "/Word/Text text=\"大家好\""));
        Assert.DoesNotContain(s[1], l => l.Contains("再说一句"));
        // About a second after the first message, 29 seconds of the wait remain.
        Assert.Contains("text=\"再等待29秒就可以发言了\"", Line(s[1], Tip));
        Assert.Null(Line(s[2], Chat));
        Assert.NotNull(Line(s[2], Page + "BtnA"));
    }

    [Fact]
    public void ClosingAChatRedPacketShowsAFullScreenAd()
    {
        // A fresh player opens the third message's red packet and closes it without taking the
        // reward.
        var s = Screens(Run(Start + "click " + Page + "RedGroup\nwait 1\nclick " + Msg + "#3/RedEnvelope\nwait 1\nclick " + Pop + "Pop_AnswerRightRedPacket_LiaoTian/Bg/Close\nwait 1\nscreen\n"));
        Assert.Null(Line(s[0], Pop + "Pop_AnswerRightRedPacket_LiaoTian"));
        // Exactly one full-screen ad was shown.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Errors, "全屏HandleOnAdShown"));
    }

    [Fact]
    public void NewUserMayNotSpeakYetButOpensAChatRedPacketByVideo()
    {
        // screens[0] follows the refused message, screens[1] the opened packet and screens[2] its
        // video.
        var s = Screens(Run(Start + "click " + Page + "RedGroup\nwait 1\ntype " + Chat + "Input 你好\nclick " + Chat + "Send\nwait 0.5\nscreen\n"
            + "click " + Msg + "#3/RedEnvelope\nwait 1\nscreen\nclick " + Pop + "Pop_AnswerRightRedPacket_LiaoTian/Bg/BtnVideo\nwait 2\nscreen\n"));
        Assert.Contains("text=\"累计成功领取7个红包即可发言哦\"", Line(s[0], Tip));
        Assert.DoesNotContain(s[0], l => l.Contains("你好"));
        Assert.Contains("sprite=title_chat", Line(s[1], Pop + "Pop_AnswerRightRedPacket_LiaoTian/Bg/Title"));
        // Once opened, the message's red envelope is disabled.
        Assert.Contains("[button disabled]", Line(s[1], Msg + "/RedEnvelope"));
        Assert.Contains("ADFinshHongBaoQunAD", Errors);
        Assert.Contains("text=\"<size=65>+300</size> 红包券\"", Line(s[2], Pop + "Pop_AnswerRightRedPacket_LiaoTian/RewardView/Reward"));
    }

    [Fact]
    public void SevenDaySignInSignsTheDayRefusesAShortPhoneNumberAndConfirms()
    {
        // A ten-digit number is tried first and refused, then an eleven-digit one is accepted;
        // after confirming, the sign-in popup is opened again and its Charge button is tapped.
        var s = Screens(Run(Start + "click " + Page + "SignIn\nwait 1\nscreen\nclick " + Sign + "Sign\nwait 1\ntype " + Phone + "Input 1380013800\n"
            + "click " + Phone + "Ok\nwait 0.5\nscreen\ntype " + Phone + "Input 13800138000\nclick " + Phone + "Ok\nwait 1\nscreen\n"
            + "click Canvas/UI_TheDaySignInOk(Clone)/Ok\nclick " + Page + "SignIn\nwait 1\nscreen\nclick " + Sign + "Charge\nwait 0.5\nscreen\n"));
        Assert.Contains("sprite=-e-Sign", Line(s[0], Page + "SignIn"));
        Assert.Contains("sprite=-e-calendar_5", Line(s[0], Sign + "Days/1"));
        Assert.Null(Line(s[0], Sign + "Days/1/IsOk"));
        Assert.Contains("<color=red>7</color>", Line(s[0], Sign + "Tips"));
        // The phone popup stays open for another try after the refusal.
        Assert.Contains("text=\"输入的手机号有误\"", Line(s[1], Tip));
        Assert.NotNull(Line(s[1], Phone + "Input"));
        Assert.Contains("text=\"13800138000\"", Line(s[2], "Canvas/UI_TheDaySignInOk(Clone)/Havephone/Phone"));
        // Signing today leaves 6 of the 7 days.
        Assert.Contains("<color=red>6</color>", Line(s[2], "Canvas/UI_TheDaySignInOk(Clone)/Tips"));
        Assert.Contains("sprite=-e-Collect call fee", Line(s[2], Page + "SignIn"));
        Assert.NotNull(Line(s[3], Sign + "Days/1/IsOk"));
        Assert.Contains("<color=red>6</color>", Line(s[3], Sign + "Tips"));
        Assert.Contains("text=\"距离获得话费奖励，您只差6天签到，要加油哦！\"", Line(s[4], Tip));
        Assert.Null(Line(s[4], Sign));
    }

    [Fact]
    public void ScholarshipListCollectsDirectlyShowsTheCollectedPopupAndNeeds300()
    {
        // GoToMoney and the first row's button are tapped with no wait between them, so screens[1]
        // shows both the 300 tip and the popup the row opened.
        var s = Screens(Run(Start + "click " + Page + "Scholarship\nwait 1\nscreen\nclick " + School + "GoToMoney\nclick " + School + "List/0/LookAdvBtn\nwait 0.5\nscreen\n"
            + "click Canvas/UI_LookAdv(Clone)/Image/GetMoneyBtn\nwait 1\nscreen\nclick Canvas/H_GetMoney(Clone)/GetMoneyBtn\nwait 1\nscreen\n"));
        // A fresh player has 0 yuan of scholarship before collecting the first row.
        Assert.Contains("text=\"已可领0元\"", Line(s[0], Page + "Scholarship/Text"));
        Assert.Contains("text=\"每日登录领奖学金\"", Line(s[0], School + "List/0/Hint"));
        Assert.Contains("sprite=Watch videos_3@2x [button]", Line(s[0], School + "List/0/LookAdvBtn"));
        Assert.Contains("text=\"0 / 10\"", Line(s[0], School + "List/1/Slider/Count"));
        Assert.Contains("[button disabled]", Line(s[0], School + "List/1/LookAdvBtn"));
        Assert.Contains("text=\"0%\"", Line(s[0], School + "List/3/Slider/Count"));
        Assert.Contains("text=\"满300就能提现了，加油哦\"", Line(s[1], Tip));
        Assert.Contains("sprite=Watch videos_2", Line(s[1], "Canvas/UI_LookAdv(Clone)/Image/GetMoneyBtn"));
        Assert.Null(Line(s[1], School));
        Assert.Contains("text=\"<size=50>5</size> 元\"", Line(s[2], "Canvas/H_GetMoney(Clone)/Money"));
        Assert.Contains("text=\"已可领5元\"", Line(s[2], Page + "Scholarship/Text"));
        Assert.Contains("text=\"5元\"", Line(s[3], School + "Money"));
        // Once collected, the first row shows the received sprite and is disabled.
        Assert.Contains("sprite=-e-receive [button disabled]", Line(s[3], School + "List/0/LookAdvBtn"));
        // No ad finished in this run: the first row paid without a video.
        Assert.DoesNotContain("ADFinsh", Errors);
    }

    [Fact]
    public void ScholarshipRowThatNeedsAVideoPaysAfterTheAd()
    {
        // Five seeded videos make row 2 ready; its popup's button plays an ad before paying 15
        // yuan.
        var s = Screens(RunAfter("wait 3\nclick " + Page + "Scholarship\nwait 1\nclick " + School + "List/2/LookAdvBtn\nwait 0.5\nscreen\n"
            + "click Canvas/UI_LookAdv(Clone)/Image/GetMoneyBtn\nwait 1\nscreen\n", videos: 5));
        Assert.Contains("sprite=Watch videos_1", Line(s[0], "Canvas/UI_LookAdv(Clone)/Image/GetMoneyBtn"));
        Assert.Contains("ADFinshJiangXUeJinAD", Errors);
        Assert.Contains("text=\"<size=50>15</size> 元\"", Line(s[1], "Canvas/H_GetMoney(Clone)/Money"));
        Assert.Contains("text=\"已可领15元\"", Line(s[1], Page + "Scholarship/Text"));
    }

    [Fact]
    public void AccountDeletionFromTheSettingsCancelsOrLogsOutClearsPlayerPrefsAndQuits()
    {
        const string Set = "Canvas/UIViewFather/FULLSCREEN_VIEW/Full_SetView/";
        // The folder is made here so that PlayerPrefs.json can be read after the player quits.
        var dir = NewDataDir();
        var output = Run(Start + "click Canvas/UIViewFather/BottomMenu/My\nwait 2\nclick Canvas/Full_MyMainUI(Clone)/Set\nwait 1\nclick " + Set + "ZhuXiao\nwait 1\nscreen\n"
            + "click " + Pop + "Pop_ZhuXiao/BtnCancel\nwait 1\nscreen\nclick " + Set + "ZhuXiao\nwait 1\nclick " + Pop + "Pop_ZhuXiao/BtnZhuXiao\nwait 2\nscreen\n", dir);
        var s = Screens(output);
        Assert.NotNull(Line(s[0], Pop + "Pop_ZhuXiao/BtnZhuXiao"));
        Assert.Null(Line(s[1], Pop + "Pop_ZhuXiao"));
        Assert.NotNull(Line(s[1], Set + "ZhuXiao"));
        // The player quits after the confirmed deletion, so the script's last screen command never
        // runs and only two screens exist.
        Assert.Equal(2, s.Length);
        Assert.EndsWith("game quit", output.Trim());
        Assert.Contains("recorded ClearCache()", Errors);
        // PlayerPrefs are left as an empty JSON object.
        Assert.Equal("{}", File.ReadAllText(Path.Combine(dir, "PlayerPrefs.json")));
    }
}

/// <summary>
/// DisableParallelization keeps the tests in this collection from running at the same time as any
/// other test.
/// </summary>
[CollectionDefinition("Server clock", DisableParallelization = true)]
public class ServerClock { }

/// <summary>Moves the server's clock (shared by every server in the test process), so it runs alone.</summary>
[Collection("Server clock")]
public class SignInWeekTests
{
    [Fact]
    public void AfterSevenDaysTheSignButtonIsDoneAndThePhoneCreditPopupShows()
    {
        const string Sign = "Canvas/UI_SevenDay_SignIn(Clone)/";
        // Seven days are signed before today, and RunAfter also saves the phone number.
        var s = Screens(PageTests.RunAfter("wait 3\nclick Canvas/UIViewFather/Pages/OneView/SignIn\nwait 1\nscreen\nclick " + Sign + "Charge\nwait 0.5\nscreen\n", signedDays: 7));
        Assert.Contains("sprite=-e-Collect call fee", Line(s[0], "Canvas/UIViewFather/Pages/OneView/SignIn"));
        Assert.Contains("sprite=Sign in [button disabled]", Line(s[0], Sign + "Sign"));
        Assert.NotNull(Line(s[0], Sign + "Days/7/IsOk"));
        Assert.Null(Line(s[0], Sign + "Tips"));
        // The phone-credit popup names the number that RunAfter saved.
        Assert.Contains("text=\"30元话费将充值到13800138000\"", Line(s[1], "Canvas/UI_SignInOk(Clone)/Text"));
        Assert.Null(Line(s[1], Sign));
    }
}
