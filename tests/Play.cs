using System.Linq;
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

    public static bool Logged(string line)
    {
        return Engine.Log.Contains(line);
    }
}
