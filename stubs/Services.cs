// Stand-in for the Unity engine's static services (Time, Screen, Input, Random, Application,
// PlayerPrefs, Resources, GUILayout): only the members that the game's scripts, the example and
// the tests call, driven by Host instead of a device.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width = 480;
        public static int height = 800;
    }

    public enum KeyCode
    {
        Escape,
        Home
    }

    public static class Input
    {
        public static int touchCount { get; internal set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return Host.key == key;
        }
    }

    public static class Random
    {
        private static readonly System.Random numbers = new System.Random();

        /// <summary>From min up to max, max left out.</summary>
        public static int Range(int min, int max)
        {
            return min < max ? numbers.Next(min, max) : min;
        }
    }

    public enum SystemLanguage
    {
        Chinese,
        English
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage = SystemLanguage.English;

        public static int loadedLevel { get; private set; }

        /// <summary>Destroys the current level's objects and builds level n with Host's builder.</summary>
        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            Host.Load(index);
        }

        public static void Quit()
        {
            Host.quit = true;
        }
    }

    /// <summary>In memory, and in Host.prefsFile as key=value lines when the host names one.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        private static string file;

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            if (file != null)
                File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }

        internal static void Open(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path))
                return;
            foreach (string line in File.ReadAllLines(path))
            {
                int split = line.LastIndexOf('=');
                values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
            }
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>A game's data files are the resources embedded in its assemblies, by name.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            foreach (Assembly assembly in System.AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                using Stream stream = assembly.GetManifestResourceStream(path);
                if (stream != null)
                    return new TextAsset { name = path, text = new StreamReader(stream).ReadToEnd() };
            }
            return null;
        }
    }

    public sealed class GUILayoutOption
    {
    }

    /// <summary>Nothing is drawn: Host.drawn keeps the texts, and a button is clicked by its text.</summary>
    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            Host.drawn.Add("[" + text + "]");
            return text == Host.clicked;
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            Host.drawn.Add(text);
        }

        public static GUILayoutOption Height(float height)
        {
            return new GUILayoutOption();
        }

        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption();
        }
    }
}
