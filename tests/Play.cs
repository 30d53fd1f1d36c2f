/*
 * Lets tests drive the program in process and as a separate dotnet run of the built example. Start
 * clears PlayerPrefs, sets Store.Answer to return false for every product id, empties Engine.Log,
 * registers scenes and loads MainMenu, then another scene if one is asked for. Do passes each
 * action string to Program.Do, and Get, Text and Logged read the resulting state. Test
 * parallelization is turned off so tests sharing PlayerPrefs and Engine.Log don't run at the same
 * time.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program as example/ does, on fresh PlayerPrefs, and acts as the player.</summary>
public static class Play
{
    public static void Start(string scene = "MainMenu")
    {
        PlayerPrefs.DeleteAll();
        // Saving after DeleteAll writes the cleared prefs out, so a later Example process also
        // starts from empty prefs.
        PlayerPrefs.Save();
        Store.Answer = productId => false;
        Engine.Log.Clear();
        Scenes.Register();
        Do("scene MainMenu", "frames 1");
        if (scene != "MainMenu") Do("scene " + scene, "frames 1");
    }

    public static void Do(params string[] actions)
    {
        foreach (var action in actions) Program.Do(action);
    }

    public static T Get<T>(string name)
    {
        return Engine.Find(name).GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Get<Text>(name).text;
    }

    /// <summary>Starts the built example as README does, types the actions and gives what it printed.</summary>
    public static string Example(params string[] actions)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using (var process = Process.Start(start))
        {
            // Actions go one per line and input is then closed, so the example reaches end of
            // input after the last action; ReadToEnd returns everything it printed once its output
            // closes.
            process.StandardInput.Write(string.Join("\n", actions) + "\n");
            process.StandardInput.Close();
            return process.StandardOutput.ReadToEnd();
        }
    }

    public static bool Logged(string line)
    {
        return Engine.Log.Contains(line);
    }
}
