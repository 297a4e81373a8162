// The start: builds the scene (Scene.cs), runs the engine's frame loop and reads typed commands
// from standard input, printing the game's log lines and sounds as they happen.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // Hooked before the scene is built, so messages logged while building and loading print
        // too; an exception's message gets the "error: " prefix, and other log types print bare.
        Application.logMessageReceived += (condition, stackTrace, type) =>
            Console.WriteLine(type == LogType.Exception ? "error: " + condition : condition);
        // With no argument, saved values are read from and written to "game.prefs".
        Scene.Build(args.Length > 0 ? args[0] : "game.prefs");
        Engine.Step();

        string line;
        // HasQuit is tested before each read, so once it is set no further line is read; end of
        // input also ends the loop.
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
        // End of input quits as well, unless HasQuit is already set.
        if (!Engine.HasQuit)
            Application.Quit();
    }

    /// <summary>Runs one command and returns what it prints.</summary>
    public static string Run(string line)
    {
        // Runs of spaces are dropped, so a blank line gives no words and the null case returns
        // nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    return string.Empty;
                case "click":
                    return Click(words[1]);
                // Any other key name falls through to the unknown-command reply.
                case "key" when words[1] == "escape":
                    Engine.PressKey(KeyCode.Escape);
                    Engine.Step();
                    return string.Empty;
                case "wait":
                    // Parsed with the invariant culture, so "wait 0.5" means half a second
                    // whatever the machine's locale.
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return string.Empty;
                case "mix":
                    var units = MixManager.Instance.CurrentSpawnedMonster;
                    // Indexes are the ones show prints, so "mix 0 3" merges unit 0 with unit 3; an
                    // index past the list throws ArgumentOutOfRangeException and gets the usage
                    // line.
                    MixManager.Instance.Merge(units[int.Parse(words[1])], units[int.Parse(words[2])]);
                    return string.Empty;
                case "show":
                    return Show();
                case "quit":
                    Application.Quit();
                    return string.Empty;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentOutOfRangeException || e is FormatException)
        {
            // A missing word or a word that is not a number lands here; any other exception is not
            // caught.
            return "usage: click NAME | key escape | wait SECONDS | mix A B | show | quit\n";
        }
        // Reached only when the first word matches no case.
        return "unknown command: " + line + "\n";
    }

    /// <summary>Clicks the active button whose path ends with the name; a disabled one does nothing.</summary>
    static string Click(string name)
    {
        // FindObjectsOfType skips inactive objects, so buttons on hidden panels and the prefabs
        // never match. The name must be the whole path or end at a "/": "QuitButton" matches
        // "UIManager/QuitPanel/QuitButton" but not "XQuitButton".
        Button[] buttons = UnityEngine.Object.FindObjectsOfType<Button>()
            .Where(b => Path(b.transform) == name || Path(b.transform).EndsWith("/" + name)).ToArray();
        // A name shared by several active buttons, such as NextButton, needs a longer path like
        // "Tutorial_2_Panel/NextButton".
        if (buttons.Length != 1)
            return buttons.Length == 0 ? "no active button " + name + "\n" : "more than one button " + name + "\n";
        // CheckSkillsDelay turns a skill button off by disabling its Button component, which this
        // test catches.
        if (!buttons[0].isActiveAndEnabled)
            return name + " is disabled\n";
        try
        {
            buttons[0].onClick.Invoke();
        }
        catch (Exception e)
        {
            // Goes through the log hook in Main, so the error prints there and Click itself
            // returns nothing.
            Debug.LogException(e);
        }
        return string.Empty;
    }

    static string Show()
    {
        var text = new StringBuilder();
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            // Newlines inside a label become spaces, so each Text stays on one output line.
            text.AppendLine(Path(t.transform) + ": " + t.text.Replace("\n", " "));
        }
        var units = MixManager.Instance.CurrentSpawnedMonster;
        for (int i = 0; i < units.Count; i++)
        {
            // The number printed is the index mix takes, followed by the MobType and health over
            // TempMaxHealth.
            text.AppendLine(string.Format("unit {0} {1} {2}/{3}", i, units[i].myType, units[i].health, units[i].TempMaxHealth));
        }
        foreach (Boss boss in FightManager.Instance.bossMobList)
        {
            // bossMobList holds every enemy that InitBoss added and OnDisable has not yet removed,
            // normal enemies included.
            text.AppendLine(string.Format("enemy {0} {1}/{2}", boss.name, boss.health, boss.TempMaxHealth));
        }
        return text.ToString();
    }

    static string Path(Transform t)
    {
        // Names from the root down joined by "/", e.g. "UIManager/CoinText".
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }
}
