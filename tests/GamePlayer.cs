using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;

/// <summary>
/// Runs the game as a user runs it: a fresh server stand-in on a free loopback port and a fresh
/// player process with its own PlayerPrefs folder, driven by a script of player commands.
/// </summary>
public static class GamePlayer
{
    public static string NewDataDir() => Directory.CreateTempSubdirectory("player").FullName;

    /// <summary>The player's standard output for the script; its standard error goes to Errors.</summary>
    public static string Run(string script, string dataDir = null) =>
        WithServer(port => RunPlayer(script, port, dataDir ?? NewDataDir()));

    /// <summary>Runs this on a fresh server stand-in's port, and stops the server after.</summary>
    static string WithServer(Func<int, string> run)
    {
        var listener = GameServer.Server.Start(0);
        try
        {
            return run(GameServer.Server.PortOf(listener));
        }
        finally
        {
            listener.Stop();
        }
    }

    /// <summary>
    /// Runs the script on a phone whose user first did what `before` posts to the server's own paths
    /// (a path, its fields after device_id, and another phone's id where it is not this one).
    /// </summary>
    public static string RunAfter(string device, Action<Action<string, string, string>> before, string script, string later = null)
    {
        var dir = NewDataDir();
        File.WriteAllText(Path.Combine(dir, "device_id"), device);
        return WithServer(port =>
        {
            using var http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:" + port) };
            before((path, fields, other) => http.PostAsync(path,
                new StringContent("{\"device_id\":\"" + (other ?? device) + "\"" + fields + "}", Encoding.UTF8)).Result.EnsureSuccessStatusCode());
            return RunPlayer(script, port, dir, later);
        });
    }

    [ThreadStatic] public static string Errors;

    /// <summary>A later part of the script is sent two seconds of real time after the first screen, for what follows the clock.</summary>
    public static string RunPlayer(string script, int port, string dataDir, string later = null)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            UseShellExecute = false, StandardOutputEncoding = Encoding.UTF8, StandardErrorEncoding = Encoding.UTF8,
        };
        start.Environment["GAME_DOMAIN"] = "http://127.0.0.1:" + port;
        start.Environment["UNITY_PERSISTENT_DATA_PATH"] = dataDir;
        using var player = Process.Start(start);
        var errors = player.StandardError.ReadToEndAsync();
        var output = new StringBuilder();
        player.StandardInput.Write(script.Replace("\r", ""));
        if (later != null)
        {
            player.StandardInput.Flush();
            for (string line; (line = player.StandardOutput.ReadLine()) != null && !line.StartsWith("=== screen");) output.Append(line).Append('\n');
            output.Append("=== screen\n");
            Thread.Sleep(2100);
            player.StandardInput.Write(later);
        }
        player.StandardInput.Close();
        var rest = player.StandardOutput.ReadToEndAsync();
        if (!player.WaitForExit(180000))
        {
            player.Kill();
            throw new TimeoutException("the player did not finish its script");
        }
        Errors = errors.Result;
        return output.Append(rest.Result).ToString();
    }

    /// <summary>The lines of the last `screen` in the output.</summary>
    public static string[] LastScreen(string output) => Screens(output).Last();

    public static string[][] Screens(string output) =>
        output.Split("=== screen").Skip(1).Select(s => s.Split('\n').Skip(1).Select(l => l.TrimEnd()).Where(l => l != "").ToArray()).ToArray();

    /// <summary>The screen line of the object at this path (null when it is not shown).</summary>
    public static string Line(string[] screen, string path) => screen.FirstOrDefault(l => l == path || l.StartsWith(path + " "));
}
