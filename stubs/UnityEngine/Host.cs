// Stand-in for the Unity engine: the frame loop that the host drives, scenes, time, input and saved prefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene;
        internal static string next;
        internal static List<(MonoBehaviour b, string method, double at, float rate)> invokes = new List<(MonoBehaviour, string, double, float)>();
        static List<(Behaviour b, IEnumerator routine, double at)> routines = new List<(Behaviour, IEnumerator, double)>();
        const double Slack = 1e-6;

        internal static bool Runs(Behaviour b) => b.enabled && b && b.gameObject.activeInHierarchy;

        internal static object Call(Behaviour b, string method, params object[] args)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m?.Invoke(b, m.GetParameters().Length == 0 ? null : args);
        }

        static void Resume(Behaviour b, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((b, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }

        static void Each(Behaviour[] all, string method)
        {
            foreach (Behaviour b in all)
                if (Runs(b)) Call(b, method);
        }

        // One frame of the given length; a touch that begins here is also the GUI's click.
        public static void Frame(float seconds, params Touch[] touches)
        {
            if (next != null)
            {
                foreach (GameObject o in objects.ToArray()) Object.DestroyImmediate(o);
                objects.Clear();
                invokes.Clear();
                routines.Clear();
                scene = next;
                next = null;
                Time.timeSinceLevelLoad = 0f;
                scenes[scene]();
            }
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Time.realtime += seconds;
            Input.touches = touches;
            Behaviour[] all = objects.ToArray().SelectMany(o => o.components.OfType<Behaviour>()).ToArray();
            foreach (Rigidbody r in objects.SelectMany(o => o.components.OfType<Rigidbody>()))
                r.force = r.torque = Vector3.zero;
            foreach (Behaviour b in all)
                if (Runs(b) && !b.started)
                {
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator routine) Resume(b, routine);
                }
            // FixedUpdate runs exactly once a frame here, whereas Unity runs it zero or more times
            // at its own fixed step.
            Each(all, "FixedUpdate");
            Each(all, "Update");
            for (int i = 0; i < invokes.Count; i++)
                while (invokes[i].at <= Time.time + Slack && Runs(invokes[i].b))
                {
                    var v = invokes[i];
                    invokes[i] = (v.b, v.method, v.at + v.rate, v.rate);
                    Call(v.b, v.method);
                }
            foreach (var r in routines.ToArray())
                if (r.at <= Time.time + Slack && Runs(r.b))
                {
                    routines.Remove(r);
                    Resume(r.b, r.routine);
                }
            GUI.drawn.Clear();
            foreach (Touch t in touches.Where(t => t.phase == TouchPhase.Began))
            {
                GUI.click = new Vector2(t.position.x, Screen.height - t.position.y);
                Each(all, "OnGUI");
            }
            GUI.click = null;
            Each(all, "OnGUI");
        }

        // The physics reports that two objects touched.
        public static void Collide(GameObject a, GameObject b)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                foreach (Behaviour x in self.components.OfType<Behaviour>().ToArray())
                    if (Runs(x)) Call(x, "OnCollisionEnter", new Collision { gameObject = other });
        }
    }

    public static class Time
    {
        public static float deltaTime, timeScale = 1f, timeSinceLevelLoad;
        internal static double time, realtime;
        public static float realtimeSinceStartup => (float)realtime;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public float deltaTime;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
    }

    public static class Screen
    {
        public static int width, height;
    }

    public class AsyncOperation { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // The named scene replaces the current one at the start of the next frame.
    public static class Application
    {
        public static void LoadLevel(string name)
        {
            if (Host.scenes.ContainsKey(name)) Host.next = name;
            else Console.Error.WriteLine("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
        }

        /// <summary>
        /// The scene still swaps on the next frame, as with LoadLevel; this AsyncOperation reports
        /// nothing, unlike Unity's, which gives progress.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            return new AsyncOperation();
        }
    }

    /// <summary>
    /// Only ints are kept, in memory for this run; Unity writes prefs to disk and keeps them across
    /// runs.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    /// <summary>
    /// The required type is ignored here; Unity adds the required component when the script is
    /// added.
    /// </summary>
    public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
    public class ExecuteInEditMode : Attribute { }
}
