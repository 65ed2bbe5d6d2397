// Stand-in for the embedded reporting (analytics) SDK (namespaces EmbedSdk and EmbedSdk.Api): every
// report the scripts make is only recorded, as one line on standard error.
using System;

namespace EmbedSdk
{
    /// <summary>Holds the namespace, which the scripts import but take nothing from.</summary>
    internal static class NamespaceHolder { }
}

namespace EmbedSdk.Api
{
    public class Embed
    {
        public static Embed Instance { get; } = new Embed();
        Embed() { }

        static void Record(string call) => Console.Error.WriteLine("[report] recorded " + call);

        public void ReportAdSceneShow(string sceneId) => Record($"ReportAdSceneShow({sceneId})");
        public void ReportAdRewardClick(string sceneId) => Record($"ReportAdRewardClick({sceneId})");
        public void ReportStartPlay(string level) => Record($"ReportStartPlay({level})");
        public void ReportEndPlay(string level, string result, int seconds) => Record($"ReportEndPlay({level}, {result}, {seconds}s)");
        public void ReportWithdraw(string type, double amount) => Record($"ReportWithdraw({type}, {amount})");
    }
}
