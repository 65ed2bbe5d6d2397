using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static GamePlayer;

/// <summary>
/// Answering: a right answer, a wrong one, the doubled reward, the new user's first answer, the streak
/// red packet with its lottery, the floating red packets, the hint and the interstitial between questions.
/// The server's bank starts with 竹子(A), 12个(B), 东方(A), 100度(A), 北京(B), 蜂蜜(A).
/// </summary>
public class AnsweringTests
{
    /// <summary>
    /// Prefixes end in a slash so that a child name appended gives the full hierarchy path, which
    /// Line compares whole or followed by a space; Right, Wrong and Packet are built on Pop.
    /// </summary>
    const string Page = "Canvas/UIViewFather/Pages/OneView/";
    const string Pop = "Canvas/UIViewFather/POPUP_VIEW/";
    const string Right = Pop + "Pop_proAnswerRight/NormalBg/";
    const string Wrong = Pop + "Pop_WrongAnswerToResurgence/";
    const string Packet = Pop + "Pop_AnswerRightRedPacket_XuanFu/";

    /// <summary>Launch, leave the new-user hint, answer the first question and collect its reward.</summary>
    const string FirstAnswered = "wait 3\nclick " + Pop + "Pop_NewUserHint/Btn\nwait 1\nclick " + Page + "BtnA\nwait 2\nclick " + Right + "BtnCollect\nwait 3\n";

    /// <summary>
    /// Taps the given option, waits 2 s for the right-answer popup, taps collect (or the button
    /// passed in) and waits 3 s for the next question; the fragment ends in a single "wait 3\n",
    /// which several tests swap through Replace for their own steps.
    /// </summary>
    static string Answer(string option, string collect = "BtnCollect") => "click " + Page + "Btn" + option + "\nwait 2\nclick " + Right + collect + "\nwait 3\n";

    /// <summary>
    /// Regex.Escape makes the text match literally, and the count is of non-overlapping
    /// occurrences; the tests count lines such as the rewarded-video shown message.
    /// </summary>
    static int Count(string text, string what) => Regex.Matches(text, Regex.Escape(what)).Count;

    [Fact]
    public void RightAnswerShowsTheRewardAndCollectingMovesToTheNextQuestion()
    {
        // screens[0] is taken half a second after collecting the first reward, screens[1] after
        // question 2 is answered with B but before collecting, and screens[2] once question 3 is
        // up.
        var screens = Screens(Run("wait 3\nclick " + Pop + "Pop_NewUserHint/Btn\nwait 1\nclick " + Page + "BtnA\nwait 2\nclick " + Right + "BtnCollect\n"
            + "wait 0.5\nscreen\nwait 3\nclick " + Page + "BtnB\nwait 2\nscreen\nclick " + Right + "BtnCollect\nwait 3\nscreen\n"));
        Assert.Contains("text=\"已累计答对1题，继续加油\"", Line(screens[0], Pop + "PoP_ABcorrect/Tips"));
        Assert.Contains("sprite=option_right", Line(screens[1], Page + "BtnB"));
        Assert.Contains("text=\"<size=100>+0.06</size>元\"", Line(screens[1], Right + "Money"));
        Assert.Contains("text=\"最高6倍\"", Line(screens[1], Right + "BtnVideo/Tips"));
        Assert.Null(Line(screens[2], Pop + "Pop_proAnswerRight"));
        Assert.Contains("text=\"第3题\"", Line(screens[2], Page + "Level"));
        Assert.Contains("text=\"已答对:2题\"", Line(screens[2], Page + "Correct"));
        // The page's money adds the second reward to the first: 0.30 + 0.06 = 0.36.
        Assert.Contains("text=\"0.36元\"", Line(screens[2], Page + "Money"));
        Assert.Contains("sprite=option_normal", Line(screens[2], Page + "BtnB"));
    }

    [Fact]
    public void WrongAnswerCountsDownThenGivesUpOrRevivesWithAnAdKeepingTheStreak()
    {
        // Question 2's right answer is B, so tapping A is wrong; screens 0 to 2 come 0.5 s, 1.5 s
        // and 2.5 s after that tap, and screens 3 and 4 follow the first BtnNext tap at one-second
        // steps.
        var screens = Screens(Run(FirstAnswered + "click " + Page + "BtnA\nwait 0.5\nscreen\nwait 1\nscreen\nwait 1\nscreen\n"
            + "click " + Wrong + "BtnNext\nwait 1\nscreen\nwait 1\nscreen\nclick " + Wrong + "BtnNext\nwait 3\nscreen\n"
            + Answer("A") + "click " + Page + "BtnB\nwait 2\nclick " + Wrong + "BtnRevive\nwait 1\nscreen\n"
            + "click " + Pop + "Pop_ProPie/BtnMakeMoney\nwait 0.5\nscreen\nwait 3\nscreen\n"));
        Assert.Contains("sprite=option_wrong", Line(screens[0], Page + "BtnA"));
        Assert.Contains("text=\"答错了！看视频复活可保留连对并领取红包\"", Line(screens[0], Wrong + "Tips"));
        // Reads the quoted label of the countdown button in the first four screens: it steps down
        // once a second, then gives way to the give-up text.
        Assert.Equal(new[] { "3", "2", "1", "放弃了,开始下一题" },
            screens.Take(4).Select(s => Regex.Match(Line(s, Wrong + "BtnNext/Text"), "text=\"(.*)\"").Groups[1].Value));
        // The button is still shown after the first tap, and only the second tap moves on to
        // question 3 with the streak back at 0.
        Assert.NotNull(Line(screens[4], Wrong + "BtnNext"));
        Assert.Contains("text=\"第3题\"", Line(screens[5], Page + "Level"));
        Assert.Contains("<size=42>0</size>", Line(screens[5], Page + "ComboTips"));
        // Question 3 right, question 4 wrong, then revived: an ad, the pin-money pie, the tip popup.
        Assert.Contains("text=\"复活成功，连对已保留\"", Line(screens[6], "Canvas/Tips/Node/Text"));
        // The revive plays one rewarded video, which also opens the pin-money pie at 1000 coins;
        // its button then leads to the small popup with the 0.05 reward.
        Assert.Contains("text=\"1000\"", Line(screens[6], Pop + "Pop_ProPie/Coins"));
        Assert.Contains("text=\"+0.05<size=28>元</size>\"", Line(screens[7], Pop + "PoP_Bcorrect/Money/Text"));
        Assert.Contains("text=\"第5题\"", Line(screens[8], Page + "Level"));
        // After the revive, the streak still holds question 3's right answer, so it reads 1 on
        // question 5.
        Assert.Contains("<size=42>1</size>", Line(screens[8], Page + "ComboTips"));
        // Only the revive played a rewarded video in this run.
        Assert.Equal(1, Count(Errors, "激励视频HandleOnAdShown"));
    }

    [Fact]
    public void DoubleRewardPlaysAnAdAndEveryFifthQuestionForcesIt()
    {
        // screens[0] comes a second after the doubling video on question 2 and screens[1] after
        // the pie's button; questions 3 and 4 are answered with A, screens[2] shows question 5,
        // and the last Answer's final wait is cut to one second so that screens[3] catches the pie
        // opened by the fifth collect.
        var screens = Screens(Run(FirstAnswered + "click " + Page + "BtnB\nwait 2\nclick " + Right + "BtnVideo\nwait 1\nscreen\n"
            + "click " + Pop + "Pop_ProPie/BtnMakeMoney\nwait 0.5\nscreen\nwait 3\n"
            + Answer("A") + Answer("A") + "screen\n" + Answer("B").Replace("wait 3\n", "wait 1\nscreen\n")));
        Assert.Contains("text=\"1000\"", Line(screens[0], Pop + "Pop_ProPie/Coins"));
        Assert.Contains("slider=1000/3000", Line(screens[0], Pop + "Pop_ProPie/Slider"));
        // The doubled reward is twice question 2's plain one: 0.06 × 2 = 0.12.
        Assert.Contains("text=\"+0.12<size=28>元</size>\"", Line(screens[1], Pop + "PoP_Bcorrect/Money/Text"));
        Assert.Contains("text=\"第5题\"", Line(screens[2], Page + "Level"));
        // The fifth question's plain collect plays the ad too (the second one) and pays double: the
        // pie fills on.
        Assert.Contains("text=\"2000\"", Line(screens[3], Pop + "Pop_ProPie/Coins"));
        // Two rewarded videos ran: the one tapped on question 2 and the one forced on question 5.
        Assert.Equal(2, Count(Errors, "激励视频HandleOnAdShown"));
    }

    [Fact]
    public void ATipClosedBeforeItHidesItselfLeavesThePopupOpenedNextAlone()
    {
        // With 2000 pin-money coins a doubled answer fills the pie, whose button shows tip B; with
        // the pie full the next doubled answer, after the video's cooldown, shows tip A. Each tip
        // is closed at once and the pin-money popup opened after it.
        const string CloseAndOpen = "wait 0.5\nclick {0}/Close\nwait 0.2\nclick " + Page + "PinMoney\nwait 1.5\nscreen\n";
        // Play seeds one right answer and two doubled ones, and this script taps no new-user hint;
        // string.Format fills CloseAndOpen's {0} with the tip popup's path, and the 10 s wait lets
        // the video cooldown pass before question 2 is doubled.
        var output = MoneyTests.Play("wait 3\nclick " + Page + "BtnA\nwait 2\nclick " + Right + "BtnVideo\nwait 1\nclick " + Pop + "Pop_ProPie/BtnMakeMoney\n"
            + string.Format(CloseAndOpen, Pop + "PoP_Bcorrect") + "click " + Pop + "Pop_ProPie_LHQ/BtnMakeMoney\nwait 10\nclick " + Page + "BtnB\nwait 2\nclick "
            + Right + "BtnVideo\n" + string.Format(CloseAndOpen, Pop + "PoP_Acorrect"), right: 1, doubled: 2);
        Assert.DoesNotContain("no active object", output);
        // Each screen is taken 1.5 s after the pin-money popup opened, and every one of them must
        // still show it.
        Assert.All(Screens(output), s => Assert.NotNull(Line(s, Pop + "Pop_ProPie_LHQ")));
    }

    [Fact]
    public void NewUserIsGuidedToOptionAAndTheFirstAnswerIsAlwaysRight()
    {
        // screens[0] is the launch with the hint up, screens[1] comes after closing the hint,
        // screens[2] after tapping B on the first question and screens[3] after collecting.
        var screens = Screens(Run("wait 3\nscreen\nclick " + Pop + "Pop_NewUserHint/Btn\nwait 1\nscreen\nclick " + Page + "BtnB\nwait 2\nscreen\n"
            + "click " + Right + "BtnCollect\nwait 3\nscreen\n"));
        Assert.NotNull(Line(screens[0], Pop + "Pop_NewUserHint/Btn"));
        Assert.Null(Line(screens[0], Page + "BtnA/hand"));
        Assert.Null(Line(screens[1], Pop + "Pop_NewUserHint"));
        Assert.NotNull(Line(screens[1], Page + "BtnA/hand"));
        Assert.NotNull(Line(screens[1], Page + "Guide"));
        // Although B was tapped, A is marked right, which is the option the hand and the guide
        // pointed at.
        Assert.Contains("sprite=option_right", Line(screens[2], Page + "BtnA"));
        Assert.Null(Line(screens[2], Page + "Guide"));
        Assert.Contains("text=\"必得\"", Line(screens[2], Right + "BtnVideo/Tips"));
        Assert.Contains("sprite=btn_bide", Line(screens[2], Right + "BtnVideo"));
        // The first reward is 0.30, which screens[3] then shows as the whole balance.
        Assert.Contains("text=\"<size=100>+0.30</size>元\"", Line(screens[2], Right + "Money"));
        Assert.Contains("text=\"0.30元\"", Line(screens[3], Page + "Money"));
        Assert.Contains("text=\"已答对:1题\"", Line(screens[3], Page + "Correct"));
    }

    [Fact]
    public void FullStreakUnlocksThePacketWhoseLotteryStopsOnTheServersCell()
    {
        // Twenty-four screens a quarter second apart sample six seconds of the wheel after the
        // draw tap.
        var spin = string.Concat(Enumerable.Repeat("wait 0.25\nscreen\n", 24));
        // Tapping Combo before any streak gives screens[0]; the five answers follow the bank (A,
        // B, A, A, B), so all are right, and the fifth one's last wait is replaced by closing the
        // pie that its forced video opens, as in the double-reward test.
        var screens = Screens(Run("wait 3\nclick " + Pop + "Pop_NewUserHint/Btn\nwait 1\nclick " + Page + "Combo\nwait 0.2\nscreen\n"
            + Answer("A") + Answer("B") + Answer("A") + Answer("A") + Answer("B").Replace("wait 3\n", "wait 1\nclick " + Pop + "Pop_ProPie/BtnMakeMoney\nwait 3\n")
            + "screen\nclick " + Page + "Combo\nwait 1\nscreen\nclick " + Pop + "Pop_Lottery/BtnDraw\n" + spin));
        Assert.Contains("text=\"继续答题可获得提现机会\"", Line(screens[0], "Canvas/Tips/Node/Text"));
        Assert.Null(Line(screens[0], Pop + "Pop_Lottery"));
        Assert.Matches("text=\"\\d\\d:\\d\\d\"", Line(screens[1], Page + "Combo/Text"));
        Assert.Contains("slider=1/1", Line(screens[1], Page + "ComboSlider"));
        Assert.Contains("[button]", Line(screens[2], Pop + "Pop_Lottery/BtnDraw"));
        // Skip(3) drops the three screens taken before the draw; more than four spin screens means
        // the popup stayed open for over a second.
        var spinning = screens.Skip(3).Where(s => Line(s, Pop + "Pop_Lottery") != null).ToList();
        Assert.True(spinning.Count > 4);
        Assert.Contains("[button disabled]", Line(spinning[0], Pop + "Pop_Lottery/BtnDraw"));
        // The server's first draw is its first cell (drawSort 1), a 0.3 yuan withdrawal chance.
        var last = spinning.Last(s => s.Any(l => l.Contains("/Checked")));
        Assert.Equal(new[] { Pop + "Pop_Lottery/Wheel/Cell1/Checked sprite=none" }, last.Where(l => l.Contains("/Checked")));
        // The final screen, six seconds after the draw tap, shows the prize popup.
        var result = screens.Last();
        Assert.Contains("text=\"恭喜获得0.3元提现机会\"", Line(result, Pop + "Pop_LotteryGetMoney/Type"));
        Assert.Contains("text=\"0.3<size=30>元</size>\"", Line(result, Pop + "Pop_LotteryGetMoney/Money"));
    }

    [Fact]
    public void FloatingPacketsOpenOrPlayAVideoForTheirReward()
    {
        // screens[0] comes after the first answer; screens 1 to 3 follow opening packet sp0
        // directly, screens 4 and 5 follow packet sp1 opened by video, and after two more right
        // answers screens 6 and 7 show a refilled place and its opening.
        var screens = Screens(Run(FirstAnswered + "screen\nclick " + Page + "Suspend/sp0\nwait 0.5\nscreen\nclick " + Packet + "Bg/BtnOpen\nwait 1\nscreen\n"
            + "click " + Packet + "RewardView/Close\nwait 2\nscreen\nclick " + Page + "Suspend/sp1\nwait 0.5\nclick " + Packet + "Bg/ButtonsB/BtnVideo\nwait 1\nscreen\n"
            + "click " + Packet + "RewardView/Close\nwait 2\nscreen\n" + Answer("B") + Answer("A")
            + "screen\nclick " + Page + "Suspend/sp0\nwait 0.5\nclick " + Packet + "Bg/BtnOpen\nwait 1\nscreen\n"));
        // Keeps the lines of the floating packets, which all sit under the page's Suspend node.
        string[] Packets(string[] s) => s.Where(l => l.StartsWith(Page + "Suspend/")).ToArray();
        Assert.Equal(3, Packets(screens[0]).Length);
        Assert.Contains("text=\"+300<size=31>红包券</size>\"", Line(screens[1], Packet + "Bg/Bonus"));
        Assert.NotNull(Line(screens[1], Packet + "Bg/ButtonsB/BtnVideo"));
        Assert.Null(Line(screens[1], Packet + "Bg/Close"));
        Assert.Equal(2, Packets(screens[1]).Length);
        Assert.Contains("text=\"<size=65>+300</size> 红包券\"", Line(screens[2], Packet + "RewardView/Reward"));
        Assert.Null(Line(screens[2], Packet + "Bg"));
        Assert.Null(Line(screens[3], Packet.TrimEnd('/')));
        // 300 coupons raise the money from 0.30 to 0.33, and the doubled 800 later raise it from
        // 0.33 to 0.41, so 100 coupons show as 0.01.
        Assert.Contains("text=\"0.33元\"", Line(screens[3], Page + "Money"));
        Assert.Equal(2, Packets(screens[3]).Length);
        // The second packet (400) through a video counts double.
        Assert.Contains("text=\"<size=65>+800</size> 红包券\"", Line(screens[4], Packet + "RewardView/Reward"));
        Assert.Contains("text=\"0.41元\"", Line(screens[5], Page + "Money"));
        Assert.Single(Packets(screens[5]));
        Assert.Equal(1, Count(Errors, "激励视频HandleOnAdShown"));
        // The third right answer adds a packet (300) in the first free place.
        Assert.Equal(new[] { Page + "Suspend/sp0", Page + "Suspend/sp2" }, Packets(screens[6]).Select(l => l.Split(' ')[0]).Order());
        Assert.Contains("text=\"<size=65>+300</size> 红包券\"", Line(screens[7], Packet + "RewardView/Reward"));
    }

    [Fact]
    public void HintPlaysAnAdGreysTheWrongOptionAndASecondHintShowsTheWait()
    {
        // Question 2's answer is B, so the hint greys and disables A; the second tap, half a
        // second later, is refused with the remaining wait.
        var screens = Screens(Run(FirstAnswered + "click " + Page + "HintBtn\nwait 1\nscreen\nclick " + Page + "HintBtn\nwait 0.5\nscreen\n"));
        Assert.Contains("sprite=option_gray [button disabled]", Line(screens[0], Page + "BtnA"));
        Assert.Contains("[button]", Line(screens[0], Page + "BtnB"));
        Assert.Matches("text=\"距离您看下次广告还差\\d+秒,请稍后再试\"", Line(screens[1], "Canvas/Tips/Node/Text"));
        Assert.Equal(1, Count(Errors, "激励视频HandleOnAdShown"));
    }

    [Fact]
    public void InterstitialShowsAtTheSixthQuestionAndEveryFourthAfter()
    {
        // Five seeded answers start this run on question 6, and its four answers lead through
        // questions 7 to 10, so the interstitial is expected after the voices of questions 6 and
        // 10.
        PageTests.RunAfter("wait 3\n" + Answer("A") + Answer("B") + Answer("A") + Answer("B"), answers: 5);
        // Each question plays its voice (Q); the interstitial (I) follows a second after.
        var shown = Errors.Split('\n').Where(l => l.Contains("silent.wav volume") || l.Contains("插屏HandleOnAdShown"));
        Assert.Equal("QIQQQQI", string.Concat(shown.Select(l => l.Contains("silent.wav") ? "Q" : "I")));
    }
}
