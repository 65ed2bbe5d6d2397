/*
 * Xunit tests that launch the game through the GamePlayer helpers, each with a script of wait,
 * click and screen steps. They then check the captured screens line by line, along with the Errors
 * log text. Screens splits the output into one array of lines per screen step, and Line finds the
 * line for a node path or yields null.
 */
using System.IO;
using Xunit;
using static GamePlayer;

public class StartTests
{
    /// <summary>
    /// Path prefix of the answer page; tests append child node names such as Level or BtnA/Text.
    /// </summary>
    const string Page = "Canvas/UIViewFather/Pages/OneView/";

    /// <summary>The phone's account was bound to WeChat before this start: the my tab shows its avatar.</summary>
    [Fact]
    public void LaunchRegistersAndShowsTheFirstQuestion()
    {
        // The script dumps the answer page, then opens the my tab and dumps it again, so
        // Screens(output)[0] is the answer page and LastScreen(output) is the my tab.
        var output = RunAfter("bound-phone", post =>
        {
            post("/app_login/api/v1/register", "", null);
            post("/app_login/api/v1/bind", ",\"bind_code\":\"code1234\"", null);
        }, "wait 3\nscreen\nclick Canvas/UIViewFather/BottomMenu/My\nwait 1\nscreen\n");
        var screen = Screens(output)[0];
        Assert.Contains("text=\"第1题\"", Line(screen, Page + "Level"));
        Assert.Contains("text=\"已答对:0题\"", Line(screen, Page + "Correct"));
        Assert.Matches("text=\".+\"", Line(screen, Page + "Topic"));
        Assert.Matches("text=\".+\"", Line(screen, Page + "BtnA/Text"));
        Assert.Matches("text=\".+\"", Line(screen, Page + "BtnB/Text"));
        Assert.Contains("text=\"0.00元\"", Line(screen, Page + "Money"));
        Assert.Matches("text=\".+\"", Line(screen, Page + "Hint/Text"));
        // The log must carry the registered user id and never an empty one.
        Assert.Contains("userId\":\"100001\"", Errors);
        Assert.DoesNotContain("userId\":\"\"", Errors);
        Assert.Contains("激励视频HandleOnAdLoaded", Errors);
        Assert.Contains("audio BgAudio: play newBgMusic", Errors);
        // The port is matched with \d+ because the loopback server's port changes from run to run.
        Assert.Matches("sprite=http://127.0.0.1:\\d+/static/blank.png", Line(LastScreen(output), "Canvas/Full_MyMainUI(Clone)/Head"));
        // With no server at that address, the launch tells the user instead of waiting in silence.
        var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        // Binding to port 0 lets the system pick a free port; stopping the listener right away
        // leaves that port with nothing listening.
        probe.Start();
        int closed = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // A fresh data directory keeps earlier runs' state out of this launch.
        Assert.Contains("text=\"当前网络波动较大，请稍后再试\"", Line(LastScreen(RunPlayer("wait 1\nscreen\n", closed, NewDataDir())), "Canvas/Tips/Node/Text"));
    }

    [Fact]
    public void BarrageLinesFloatOnTheAnswerPageUntilTheSwitchTurnsThemOff()
    {
        // The knob is clicked twice, so the three screens show barrage on, then off, then on again
        // after four seconds.
        var output = Run("wait 6\nscreen\nclick " + Page + "BarrageSwitch/Knob\nwait 1\nscreen\nclick " + Page + "BarrageSwitch/Knob\nwait 4\nscreen\n");
        var screens = Screens(output);
        // This local constant hides the static Line method, so that method has to be called as
        // GamePlayer.Line below.
        const string Line = "Canvas/UIViewFather/BarragePerFather/Pop_Barrage(Clone)/Text text=";
        Assert.Contains(screens[0], l => l.StartsWith(Line));
        Assert.DoesNotContain(screens[1], l => l.StartsWith(Line));
        Assert.Contains("sprite=bullet chat close", GamePlayer.Line(screens[1], Page + "BarrageSwitch/Knob"));
        Assert.Contains(screens[2], l => l.StartsWith(Line));
    }

    [Fact]
    public void BottomTabsSwitchPagesDrawTheActiveTabLargerAndComingBackShowsAnInterstitial()
    {
        const string Menu = "Canvas/UIViewFather/BottomMenu/";
        var output = Run("wait 3\nclick " + Menu + "Task\nwait 2\nscreen\nclick " + Menu + "My\nwait 2\nscreen\nclick " + Menu + "Answer\nwait 2\nscreen\n");
        var screens = Screens(output);
        // Tabs and pages are paired by index with the three screens, in the order the script
        // clicks them.
        string[] tabs = { "Task", "My", "Answer" }, pages = { "TwoView", "ThreeView", "OneView" };
        for (int i = 0; i < 3; i++)
        {
            Assert.NotNull(GamePlayer.Line(screens[i], "Canvas/UIViewFather/Pages/" + pages[i]));
            Assert.Contains("scale=1.2", GamePlayer.Line(screens[i], Menu + tabs[i]));
            // A page node has exactly four path segments, for example
            // Canvas/UIViewFather/Pages/TwoView, while its children have more, so this requires
            // only one page to be showing.
            Assert.Single(System.Array.FindAll(screens[i], l => l.StartsWith("Canvas/UIViewFather/Pages/") && l.Split('/').Length == 4));
        }
        // Only the return to the Answer tab should show an interstitial, so it is logged exactly
        // once.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Errors, "插屏HandleOnAdShown"));
    }

    [Fact]
    public void SoundsPlayAtTheVolumeFromPlayerPrefs()
    {
        var data = NewDataDir();
        // Written before launch so that every sound checked below must report volume 0.
        File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"), "{\"yinXiaoKaiGuan\":0}");
        const string Pop = "Canvas/UIViewFather/POPUP_VIEW/";
        // The script answers twice, collects a reward, clicks sp0 and opens the Task tab, which
        // gives each listed sound a chance to play.
        Run("wait 3\nclick " + Pop + "Pop_NewUserHint/Btn\nwait 1\nclick " + Page + "BtnA\nwait 2\nclick " + Pop + "Pop_proAnswerRight/NormalBg/BtnCollect\nwait 3\n"
            + "click " + Page + "BtnA\nwait 2\nclick " + Page + "Suspend/sp0\nwait 1\nclick Canvas/UIViewFather/BottomMenu/Task\nwait 1\n", data);
        Assert.Contains("play newBgMusic", Errors);
        Assert.Matches("play http://127.0.0.1:\\d+/static/silent.wav volume 0", Errors);
        foreach (var sound in new[] { "newClickButton", "newWin", "newLose", "newRedCome" })
            Assert.Contains("play " + sound + " volume 0", Errors);
    }

    [Fact]
    public void RedDotFollowsTheServersFlagAndClearsWhenItsTabOpens()
    {
        const string Pop = "Canvas/UIViewFather/POPUP_VIEW/", Dot = "Canvas/UIViewFather/BottomMenu/My/RedDot";
        // The three screens come before answering, after collecting the reward and after opening
        // the my tab.
        var screens = Screens(Run("wait 3\nscreen\nclick " + Pop + "Pop_NewUserHint/Btn\nwait 1\nclick " + Page + "BtnA\nwait 2\nclick "
            + Pop + "Pop_proAnswerRight/NormalBg/BtnCollect\nwait 3\nscreen\nclick Canvas/UIViewFather/BottomMenu/My\nwait 2\nscreen\n"));
        Assert.Null(GamePlayer.Line(screens[0], Dot));
        Assert.NotNull(GamePlayer.Line(screens[1], Dot));
        Assert.Null(GamePlayer.Line(screens[2], Dot));
    }
}
