/*
 * Puts each test into a fresh game: a new PlayerPrefs file, an optional stored name, a seeded
 * random generator and reset static flags, then Host.Start. Tests run one at a time because those
 * statics and Engine.heard are shared by every test.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    public static string Begin(int seed = 1, string name = "Alex")
    {
        // A new random file path means no prefs stored by an earlier test carry over.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        // Passing a null name leaves no Name key, so the menu asks for one.
        if (name != null)
        {
            PlayerPrefs.SetString("Name", name);
        }
        UnityEngine.Random.InitState(seed);
        Engine.quit = PlayerController.boosting = false;
        MainMenu.accessorySelected = 0;
        return Host.Start();
    }

    public static PlayerController Run(int seed = 1)
    {
        Begin(seed);
        Host.Run("click Play");
        // The countdown ends 1.8 s after Play, so the run has just started when this returns.
        Host.Run("wait 1.8");
        return Player;
    }

    public static string Boost(int seed = 1)
    {
        Begin(seed);
        Host.Run("click Play");
        // At 1.1 s the countdown is showing Go, so the click gives the start boost.
        Host.Run("wait 1.1");
        return Host.Run("click Go");
    }

    public static PlayerController Player => Object.FindObjectOfType<PlayerController>();

    /// <summary>
    /// The trailing newline is trimmed so the split has no empty last entry.
    /// </summary>
    public static string[] Lines(string screen) => screen.TrimEnd('\n').Split('\n');
}
