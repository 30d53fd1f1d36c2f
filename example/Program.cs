/*
 * Reads one action a line until input ends and hands each to Do, which picks a branch from the
 * first word and the word count, then calls Click, Hit or the engine. Do takes a snapshot of every
 * active Text as "name: text" before the action and afterwards prints only the lines that were not
 * in it, so one action shows just its own effects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: loads MainMenu, then takes the player's actions from standard input, one a
/// line, and prints the texts that each action changed.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // This has to come before the first load, since the engine knows a scene name only once
        // Scenes has added its builder.
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // As the engine does, an exception in the game's code is logged and the game goes on.
            try
            {
                Do(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
        // As the engine does at quit.
        PlayerPrefs.Save();
    }

    public static void Do(string line)
    {
        var before = Texts();
        // Empty entries are dropped, so extra spaces between words don't count, and a blank line
        // returns below without printing anything.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        int frames;
        if (words[0] == "click" && words.Length == 2) Click(words[1]);
        else if (words[0] == "frames" && words.Length == 2 && int.TryParse(words[1], out frames)) Engine.Step(frames);
        else if (words[0] == "hit" && words.Length == 3) Hit(words[1], words[2]);
        else if (words[0] == "scene" && words.Length == 2) SceneManager.LoadScene(words[1]);
        else if (words[0] == "show" && words.Length == 1) Print(Texts());
        else if (words[0] == "where" && words.Length == 2 && Engine.Find(words[1]) != null)
            Console.WriteLine(words[1] + " is at " + Engine.Find(words[1]).transform.position);
        else Console.WriteLine("Unknown action or name: " + line
            + " (click NAME, frames N, hit NAME OTHER, scene NAME, show, where NAME)");
        // A "show" has already printed the full list, so other actions print only new lines,
        // skipping empty texts (those ending in ": "). If "Cookies: 5" becomes "Cookies: 6", only
        // "  Cookies: 6" is printed; a text that vanished prints nothing.
        if (words[0] != "show") Print(Texts().Where(a => !before.Contains(a) && !a.EndsWith(": ")));
    }

    private static void Click(string name)
    {
        var found = Engine.Find(name);
        var button = found == null ? null : found.GetComponent<Button>();
        // Find falls back to an inactive object of that name, so a hidden button is found and
        // reported as not pressable rather than missing.
        if (button == null) Console.WriteLine("No button " + name);
        else if (!found.activeInHierarchy || !button.interactable) Console.WriteLine(name + " can't be pressed now");
        else button.onClick.Invoke();
    }

    private static void Hit(string name, string otherName)
    {
        var target = Engine.Find(name);
        var other = Engine.Find(otherName);
        var collider = other == null ? null : other.GetComponent<Collider2D>();
        // The collider belongs to the other object and is the argument that the target's
        // OnTriggerEnter2D receives.
        if (target == null || collider == null) Console.WriteLine("No " + name + " or no collider on " + otherName);
        else target.SendMessage("OnTriggerEnter2D", collider);
    }

    private static List<string> Texts()
    {
        return Engine.Active<Text>().Select(a => a.gameObject.name + ": " + a.text).ToList();
    }

    private static void Print(IEnumerable<string> texts)
    {
        foreach (var text in texts) Console.WriteLine("  " + text);
    }
}
