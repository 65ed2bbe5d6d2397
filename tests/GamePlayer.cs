using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

/// <summary>
/// Runs the game as a user runs it: a fresh server stand-in on a free loopback port and a fresh
/// player process with its own PlayerPrefs folder, driven by a script of player commands.
/// </summary>
public static class GamePlayer
{
    public static string NewDataDir() => Directory.CreateTempSubdirectory("player").FullName;

    /// <summary>The player's standard output for the script; its standard error goes to Errors.</summary>
    public static string Run(string script, string dataDir = null)
    {
        var listener = GameServer.Server.Start(0);
        try
        {
            return RunPlayer(script, GameServer.Server.PortOf(listener), dataDir ?? NewDataDir());
        }
        finally
        {
            listener.Stop();
        }
    }

    [ThreadStatic] public static string Errors;

    public static string RunPlayer(string script, int port, string dataDir)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            UseShellExecute = false, StandardOutputEncoding = Encoding.UTF8, StandardErrorEncoding = Encoding.UTF8,
        };
        start.Environment["GAME_DOMAIN"] = "http://127.0.0.1:" + port;
        start.Environment["UNITY_PERSISTENT_DATA_PATH"] = dataDir;
        using var player = Process.Start(start);
        var output = player.StandardOutput.ReadToEndAsync();
        var errors = player.StandardError.ReadToEndAsync();
        player.StandardInput.Write(script.Replace("\r", ""));
        player.StandardInput.Close();
        if (!player.WaitForExit(180000))
        {
            player.Kill();
            throw new TimeoutException("the player did not finish its script");
        }
        Errors = errors.Result;
        return output.Result;
    }

    /// <summary>The lines of the last `screen` in the output.</summary>
    public static string[] LastScreen(string output) => Screens(output).Last();

    public static string[][] Screens(string output) =>
        output.Split("=== screen").Skip(1).Select(s => s.Split('\n').Skip(1).Select(l => l.TrimEnd()).Where(l => l != "").ToArray()).ToArray();

    /// <summary>The screen line of the object at this path (null when it is not shown).</summary>
    public static string Line(string[] screen, string path) => screen.FirstOrDefault(l => l == path || l.StartsWith(path + " "));
}
