using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part for the game's scripts. It loads level 0, or the ad test
/// screen with "ads", then reads one action a line, runs a frame after each and prints the screen.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.prefsFile = "playerprefs.txt";
        Run(args.Contains("ads"), Console.In, Console.Out);
    }

    public static void Run(bool ads, TextReader input, TextWriter output)
    {
        Levels.Register();
        Application.LoadLevel(ads ? 3 : 0);
        Host.Frame();
        int calls = Print(output, 0);
        string line;
        while (!Host.quit && (line = input.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            if (words[0] == "wait")
                Host.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
            else if (words[0] == "key")
                Host.Press(Enum.Parse<KeyCode>(words[1]));
            else if (words[0] == "touch")
                Host.Touch();
            else if (ads)
                Host.Click(line.Trim());
            else if (words.Length > 2)
                GameObject.Find("UI").SendMessage(words[0], new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0));
            else
                GameObject.Find("UI").SendMessage(words[0]);
            Host.Frame();
            output.WriteLine("> " + line);
            calls = Print(output, calls);
        }
    }

    /// <summary>
    /// The level, what is on the screen under the UI root, what GUILayout drew, the music, and the
    /// Android calls made since the last print.
    /// </summary>
    private static int Print(TextWriter output, int calls)
    {
        IEnumerable<string> music = (SoundManager.sources ?? new AudioSource[0]).Where(s => s.isPlaying).Select(s => s.gameObject.name);
        output.WriteLine("level " + Application.loadedLevel + ", music: " + string.Join(", ", music));
        GameObject root = GameObject.Find("UI");
        if (root != null)
            Show(output, root.transform, 0, "");
        if (Host.drawn.Count > 0)
            output.WriteLine("  gui: " + string.Join(" ", Host.drawn));
        foreach (var call in Host.androidCalls.Skip(calls))
            output.WriteLine("  android: " + call.className + "." + call.method + "(" + string.Join(", ", call.args) + ")");
        if (Host.quit)
            output.WriteLine("quit");
        return Host.androidCalls.Count;
    }

    /// <summary>
    /// Each active object with nothing active under it, on screen: its path under the root, its
    /// text or fill value.
    /// </summary>
    private static void Show(TextWriter output, Transform t, float x, string path)
    {
        x += t.localPosition.x;
        if (!t.gameObject.activeInHierarchy || Math.Abs(x) >= Screen.width)
            return;
        List<Transform> children = t.Cast<Transform>().Where(c => c.gameObject.activeInHierarchy).ToList();
        foreach (Transform child in children)
            Show(output, child, x, t.parent == null ? "" : path + t.gameObject.name + "/");
        if (children.Count > 0 || t.parent == null)
            return;
        TextLabel label = t.gameObject.GetComponent<TextLabel>();
        FillBar bar = t.gameObject.GetComponent<FillBar>();
        string value = label != null && label.text != null ? ": " + label.text : bar != null ? ": " + bar.fillValue.ToString("0.##", CultureInfo.InvariantCulture) : "";
        output.WriteLine("  " + path + t.gameObject.name + value + (t.localEulerAngles.z != 0 ? ", turned " + t.localEulerAngles.z.ToString("0", CultureInfo.InvariantCulture) : ""));
    }
}
