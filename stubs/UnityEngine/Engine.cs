// Stand-in for the Unity engine: the player loop, coroutines, input, scenes and the like.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // The host's side.
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static Dictionary<Object, double> destroys = new Dictionary<Object, double>();
        internal static double time;
        static List<Routine> routines = new List<Routine>();

        public static GameObject[] Objects => objects.Where(o => o.activeInHierarchy).ToArray();

        public static void Frame()
        {
            time += Time.deltaTime;
            foreach (MonoBehaviour script in Scripts(false))
            {
                // No Awake or OnEnable is ever sent, so Start is the first message a script gets,
                // unlike Unity, which calls Awake as the component is added.
                script.started = true;
                Send(script, "Start");
            }
            Scripts().ForEach(s => Send(s, "FixedUpdate"));
            Physics2D.Step();
            Scripts().ForEach(s => Send(s, "Update"));
            routines.RemoveAll(r => !r.owner || !r.owner.gameObject.activeInHierarchy);
            routines.Where(r => time + 1e-6 >= r.wake).ToList().ForEach(Resume);
            destroys.Where(d => time + 1e-6 >= d.Value).ToList().ForEach(d => Kill(d.Key));
            if (SceneManager.next >= 0)
            {
                objects.ToList().ForEach(Kill);
                SceneManager.scenes[SceneManager.next]();
                SceneManager.next = -1;
            }
            Input.down.Clear();
            Input.scroll = 0;
        }

        // Update and FixedUpdate go to started scripts only.
        static List<MonoBehaviour> Scripts(bool started = true) => Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.started == started).ToList();

        // Found by name, private ones too.
        internal static void Send(Component target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && target.gameObject.activeInHierarchy)
            {
                Safely(() => method.Invoke(target, args));
            }
        }

        static void Safely(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.InnerException ?? e);
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Resume(routine);
        }

        static void Resume(Routine routine)
        {
            bool more = false;
            Safely(() => more = routine.steps.MoveNext());
            routine.wake = time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0f);
            if (!more)
            {
                routines.Remove(routine);
            }
        }

        // A destroyed GameObject takes its children and components with it.
        static void Kill(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            if (gameObject != null)
            {
                gameObject.Children.ForEach(Kill);
                gameObject.components.ForEach(c => c.destroyed = true);
                objects.Remove(gameObject);
            }
            else
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
            obj.destroyed = true;
            destroys.Remove(obj);
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double wake;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        /// <summary>
        /// This is a fixed 0.02 seconds per frame, unlike Unity, where deltaTime is the measured
        /// length of the last frame; Frame also runs FixedUpdate exactly once per frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public enum KeyCode
    {
        E,
        Mouse0,
        Mouse1
    }

    public static class Input
    {
        // Set by the host.
        public static Vector3 mousePosition;
        public static float scroll;
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        // The host's; a press is down in the next frame only.
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (!pressed)
            {
                held.Remove(key);
            }
            else if (held.Add(key))
            {
                down.Add(key);
            }
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        /// <summary>
        /// Any axis other than the scroll wheel reads 0 here, unlike Unity, which reads the axes
        /// set up in the input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scroll : 0f;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();

        public static void SetInt(string key, int value) => values[key] = value;

        /// <summary>
        /// Values live in memory only and are lost when the process ends, unlike Unity, which keeps
        /// PlayerPrefs between runs.
        /// </summary>
        public static int GetInt(string key, int defaultValue) => values.ContainsKey(key) ? values[key] : defaultValue;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool hasQuit;

        public static void Quit() => hasQuit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host's builders.
        public static Action[] scenes;
        internal static int next = -1;

        // Takes effect at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => next = sceneBuildIndex < scenes.Length ? sceneBuildIndex : throw new ArgumentException("no such scene");
    }
}
