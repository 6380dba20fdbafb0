using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Internal;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Launches the game on the console host, as a player would, and reads what it prints.</summary>
public class Play
{
    public const string Opening = "tap ButtonStart; tap ButtonNext; tap ButtonNext; tap ButtonNext; tap ButtonNext; tap ButtonNext; tap ButtonNext; tap ButtonNext; tap Tutorial1; tap Tutorial2";

    public readonly Settings Settings;
    readonly StringWriter output = new StringWriter();
    readonly ConsoleHost host;

    public Play(SystemLanguage language = SystemLanguage.Japanese, bool android = false, bool online = true, string prefs = null, string adConfig = null)
    {
        Settings = new Settings
        {
            Language = language, Android = android, Online = online, Output = output, AdConfigFile = adConfig,
            PrefsFile = prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json"),
        };
        host = new ConsoleHost(Settings, typeof(GameManager).Assembly);
    }

    /// <summary>Everything printed since the launch.</summary>
    public string Log { get { return output.ToString(); } }

    /// <summary>Runs commands separated by ";" and returns what they printed.</summary>
    public string Do(string commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (var command in commands.Split(';'))
        {
            host.Command(command);
        }
        return output.ToString().Substring(start);
    }

    public static string Repeat(string command, int times) { return string.Join(";", Enumerable.Repeat(command, times)); }

    /// <summary>Quits and launches again with the same saved data.</summary>
    public Play Relaunch(bool online = true)
    {
        host.Quit();
        return new Play(Settings.Language, Settings.Android, online, Settings.PrefsFile, Settings.AdConfigFile);
    }

    public static GameObject Find(string name) { return Player.Find(name, true); }

    public static GameManager Game { get { return Find("GameManager").GetComponent<GameManager>(); } }

    /// <summary>Moves to a room the way the game does, through GameManager.ChangeRoom.</summary>
    public static void GoTo(int room)
    {
        Game.ChangeRoom(room);
        Player.Run(0.3f);
    }
}
