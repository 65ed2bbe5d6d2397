using Xunit;
using static GamePlayer;

public class StartTests
{
    const string Page = "Canvas/UIViewFather/Pages/OneView/";

    [Fact]
    public void LaunchRegistersAndShowsTheFirstQuestion()
    {
        var output = Run("wait 3\nscreen\n");
        var screen = LastScreen(output);
        Assert.Contains("text=\"第1题\"", Line(screen, Page + "Level"));
        Assert.Contains("text=\"已答对:0题\"", Line(screen, Page + "Correct"));
        Assert.Matches("text=\".+\"", Line(screen, Page + "Topic"));
        Assert.Matches("text=\".+\"", Line(screen, Page + "BtnA/Text"));
        Assert.Matches("text=\".+\"", Line(screen, Page + "BtnB/Text"));
        Assert.Contains("text=\"0.00元\"", Line(screen, Page + "Money"));
        Assert.Matches("text=\".+\"", Line(screen, Page + "Hint/Text"));
        Assert.Contains("userId\":\"100001\"", Errors);
        Assert.DoesNotContain("userId\":\"\"", Errors);
        Assert.Contains("激励视频HandleOnAdLoaded", Errors);
        Assert.Contains("audio BgAudio: play newBgMusic", Errors);
    }
}
