// Stands in for the Unity engine: the frame loop, time, input, the application and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Host side: runs frames of the scene and resets the engine.</summary>
    public static class Engine
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float due, repeat;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Runs one frame: Awake and Start for new behaviours, the physics step, Update, due
        /// invokes and coroutines, LateUpdate, due destroys, then a pending scene load.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.time = Time.frameCount * Time.deltaTime;
            foreach (var b in Behaviours().Where(b => !b.awoken)) { b.awoken = true; Send(b, "Awake"); }
            foreach (var b in Behaviours().Where(b => !b.started && b.enabled)) { b.started = true; Send(b, "Start"); }
            Physics.Step();
            foreach (var b in Behaviours().Where(b => b.started && b.enabled)) Send(b, "Update");
            timers.RemoveAll(t => !t.owner);
            foreach (var timer in timers.ToArray().Where(t => t.due <= Time.time + 1e-4f))
            {
                if (timer.routine is null ? timer.repeat < 0f : !Resume(timer)) timers.Remove(timer);
                if (timer.method != null) { timer.due += timer.repeat; Send(timer.owner, timer.method); }
            }
            foreach (var b in Behaviours().Where(b => b.started && b.enabled)) Send(b, "LateUpdate");
            foreach (var d in destroys.ToArray().Where(d => d.due <= Time.time + 1e-4f)) { destroys.Remove(d); Kill(d.obj); }
            SceneManagement.SceneManager.LoadPending();
            Input.keysDown.Clear();
        }

        /// <summary>Empties the scene, the assets, the build order, time and input.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToArray()) Kill(g);
            timers.Clear();
            destroys.Clear();
            Resources.assets.Clear();
            SceneManagement.SceneManager.Clear();
            Time.frameCount = 0;
            Time.time = 0f;
            Input.axes.Clear();
            Input.keysDown.Clear();
            Input.keysHeld.Clear();
            Application.isQuitting = false;
        }

        static MonoBehaviour[] Behaviours() => Object.FindObjectsOfType<MonoBehaviour>();

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
                methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m;
        }

        /// <summary>Calls a script callback; as in the editor, what it throws is printed and the frame goes on.</summary>
        internal static void Send(MonoBehaviour b, string name, params object[] args)
        {
            try { Method(b.GetType(), name)?.Invoke(b, args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine($"{e.InnerException.GetType().Name} in {b.GetType().Name}.{name}: {e.InnerException.Message}"); }
        }

        /// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
        internal static bool Resume(Timer timer)
        {
            try
            {
                if (!timer.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"{e.GetType().Name} in {timer.owner.GetType().Name} coroutine: {e.Message}");
                return false;
            }
            timer.due = Time.time + (timer.routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime / 2f);
            return true;
        }

        internal static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component c) c.gameObject.components.Remove(c);
            if (!(obj is GameObject g)) return;
            objects.Remove(g);
            foreach (var component in g.components) component.destroyed = true;
            foreach (var child in g.transform.children.ToArray()) Kill(child.gameObject);
            g.transform.parent = null;
        }
    }

    public static class Time
    {
        public static float deltaTime => 1f / 60f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { UpArrow, DownArrow }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> keysDown = new HashSet<string>();
        internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0f;
        public static bool GetKeyDown(string name) => keysDown.Contains(name);
        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);

        /// <summary>Host side: holds an axis at value until changed.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        /// <summary>Host side: the key goes down in the next frame.</summary>
        public static void PressKey(string name) => keysDown.Add(name);

        /// <summary>Host side: holds or releases a key.</summary>
        public static void SetKey(KeyCode key, bool held)
        {
            if (held) keysHeld.Add(key); else keysHeld.Remove(key);
        }
    }

    public static class Application
    {
        /// <summary>Host side: true once Quit was called.</summary>
        public static bool isQuitting { get; internal set; }

        public static void Quit() => isQuitting = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<Action> scenes = new List<Action>();
        static int active = -1, pending = -1;

        /// <summary>Host side: adds the code that builds the next scene in build order.</summary>
        public static void AddScene(Action build) => scenes.Add(build);

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        /// <summary>Takes effect at the end of the frame; the first load after a reset builds at once.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
            if (active < 0) LoadPending();
        }

        internal static void LoadPending()
        {
            if (pending < 0) return;
            foreach (var g in Engine.objects.ToArray()) Engine.Kill(g);
            active = pending;
            pending = -1;
            scenes[active]();
        }

        internal static void Clear()
        {
            scenes.Clear();
            active = pending = -1;
        }
    }
}
