// Stand-in for the Unity player's loop and for the host's side of it that Unity's own API has no
// call for: the level builders, running frames, clicking a GUILayout button, pressing a key,
// touching the screen, the prefs file, and what the screen and the Android bridge show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 30;

        /// <summary>The level builders by number, as the scenes would hold the objects.</summary>
        public static Action[] levels;

        /// <summary>What GUILayout drew in the last frame: buttons in brackets, then labels.</summary>
        public static readonly List<string> drawn = new List<string>();

        /// <summary>Each CallStatic made through the Android bridge.</summary>
        public static readonly List<(string className, string method, object[] args)> androidCalls = new List<(string, string, object[])>();

        /// <summary>Set when the game calls Application.Quit.</summary>
        public static bool quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool loading;
        internal static int frame;
        internal static string clicked;
        internal static KeyCode? key;

        /// <summary>Keeps PlayerPrefs in this file too, as Unity keeps them on disk between runs.</summary>
        public static string prefsFile
        {
            set { PlayerPrefs.Open(value); }
        }

        /// <summary>Back to no objects, no prefs, no calls and time 0.</summary>
        public static void Reset()
        {
            DestroyAll();
            coroutines.Clear();
            drawn.Clear();
            androidCalls.Clear();
            quit = false;
            frame = 0;
            Time.time = 0;
            PlayerPrefs.Open(null);
        }

        private static void DestroyAll()
        {
            foreach (GameObject g in objects.ToArray())
                Object.Destroy(g);
        }

        internal static void Load(int level)
        {
            DestroyAll();
            loading = true;
            try
            {
                levels[level]();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject g in objects.ToArray())
            {
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray())
                        c.Enable();
            }
        }

        /// <summary>Clicks the GUILayout button with this text in the next frame.</summary>
        public static void Click(string text)
        {
            clicked = text;
        }

        /// <summary>Presses the key for the next frame.</summary>
        public static void Press(KeyCode pressed)
        {
            key = pressed;
        }

        /// <summary>Touches the screen for the next frame.</summary>
        public static void Touch()
        {
            Input.touchCount = 1;
        }

        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
                Frame();
        }

        /// <summary>One frame: Start where due, Update, the coroutines, then OnGUI.</summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = FrameTime;
            Time.time = frame * FrameTime;
            foreach (Component c in Live())
            {
                if (c.live && !c.started)
                {
                    c.started = true;
                    Call(c, "Start");
                }
            }
            foreach (Component c in Live())
                if (c.live)
                    Call(c, "Update");
            foreach (Coroutine co in coroutines.ToArray())
                if (co.Due())
                    co.Step();
            drawn.Clear();
            foreach (Component c in Live())
                if (c.live)
                    Call(c, "OnGUI");
            clicked = null;
            key = null;
            Input.touchCount = 0;
        }

        private static List<Component> Live()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => c.live).ToList();
        }

        /// <summary>
        /// Calls the component's method of that name, private ones too, and starts it as a
        /// coroutine when it returns IEnumerator; false when it has no such method.
        /// </summary>
        internal static bool Call(Component c, string name, object[] args = null)
        {
            args = args ?? new object[0];
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            MethodInfo method = c.GetType().GetMethods(all).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
            if (method == null)
                return false;
            object result = method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
            if (result is IEnumerator routine)
                ((MonoBehaviour)c).StartCoroutine(routine);
            return true;
        }
    }

    /// <summary>A running coroutine: resumes when its WaitForSeconds has passed, else on the next frame.</summary>
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private bool done;
        private float resumeTime;
        private int resumeFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            Host.coroutines.Add(this);
            Step();
        }

        internal bool Due()
        {
            return !done && Host.frame >= resumeFrame && Time.time >= resumeTime - 0.0001f;
        }

        internal void Step()
        {
            if (!routine.MoveNext())
            {
                Stop();
                return;
            }
            resumeFrame = Host.frame + 1;
            resumeTime = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        internal void Stop()
        {
            done = true;
            Host.coroutines.Remove(this);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
