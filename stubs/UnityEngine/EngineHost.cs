// Stand-in for the game engine's player loop (UnityEngine): scenes in build order, script messages
// found by name (Awake, Start, FixedUpdate, Update, LateUpdate, OnGUI), Invoke and CancelInvoke, coroutines,
// cloning and destroying objects, and one line printed for what a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static TextWriter Out = Console.Out;
        public static readonly List<string> Printed = new List<string>();
        public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
        public static bool QuitRequested;
        public static event Action AfterUpdate;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<(float due, Action run, MonoBehaviour owner, string name)> timers = new List<(float, Action, MonoBehaviour, string)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static int pendingScene = -1;
        static bool loading;

        public static void Print(string line)
        {
            Printed.Add(line);
            Out?.WriteLine(line);
        }

        public static List<GameObject> Scene() => objects.ToList();
        public static void AddScene(string name, Action build) => scenes.Add((name, build));
        public static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
        internal static void RequestScene(int index) => pendingScene = index;

        // Objects made while a prefab is built stay outside the scene: not updated, not found.
        public static GameObject Prefab(GameObject prefab)
        {
            foreach (var g in prefab.Tree()) { g.inScene = false; objects.Remove(g); }
            return prefab;
        }

        internal static void Register(GameObject g)
        {
            g.inScene = true;
            objects.Add(g);
        }

        public static void LoadScene(int index)
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear();
            timers.Clear();
            routines.Clear();
            Physics.Clear();
            pendingScene = -1;
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].name;
            Print("[scene] " + scenes[index].name);
            loading = true;
            try { scenes[index].build(); }
            finally { loading = false; }
            foreach (var g in objects.ToList())
                if (g.transform.parent == null) AwakeTree(g);
        }

        // One frame: Start, then FixedUpdate and physics, Update, due Invokes and coroutines,
        // LateUpdate and OnGUI; a requested scene load happens at the end of the frame.
        public static void Frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in live.Where(Runs).ToList())
                if (Runs(b) && !b.started) { b.started = true; Call(b, "Start", null); }
            // FixedUpdate runs once per frame with that frame's scaled delta, and not at all while
            // it is zero; the engine steps it on its own fixed timestep, zero or several times a
            // frame.
            if (Time.deltaTime > 0)
            {
                Send(live, "FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            Send(live, "Update");
            foreach (var t in timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToList())
            {
                timers.Remove(t);
                if (t.owner is null || t.owner) t.run();
            }
            // Coroutines advance one step per frame, whatever they yield, and only while the
            // scaled delta is above zero; the engine honours waits such as WaitForSeconds and
            // keeps stepping yield-null coroutines while time is paused.
            if (Time.deltaTime > 0)
                foreach (var r in routines.ToList())
                    if (!r.owner || !r.routine.MoveNext()) routines.Remove(r);
            AfterUpdate?.Invoke();
            Send(live, "LateUpdate");
            // OnGUI is called once per frame here, while the engine calls it once for each GUI
            // event, often several times a frame.
            Send(live, "OnGUI");
            Input.EndFrame();
            if (pendingScene >= 0) LoadScene(pendingScene);
        }

        static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        static void Send(List<MonoBehaviour> live, string message)
        {
            foreach (var b in live)
                if (Runs(b) && b.started) Call(b, message, null);
        }

        internal static void AwakeTree(GameObject root)
        {
            if (loading || !root.inScene) return;
            foreach (var g in root.Tree().ToList())
                foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                    if (!b.awoken && g.activeInHierarchy) { b.awoken = true; Call(b, "Awake", null); }
        }

        internal static void Later(float seconds, Action run, MonoBehaviour owner = null, string name = null) =>
            timers.Add((Time.time + seconds, run, owner, name));

        internal static void Cancel(MonoBehaviour owner, string name) =>
            timers.RemoveAll(t => t.owner == owner && t.name == name);

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((owner, routine));
        }

        // Finds a script message by name, public or not, taking one argument or none.
        internal static object Call(Component target, string method, object arg)
        {
            if (!target) return null;
            var m = Find(target.GetType(), method, true);
            bool withArg = m != null;
            if (!withArg) m = Find(target.GetType(), method, false);
            if (m == null) return null;
            try { return m.Invoke(target, withArg ? new[] { arg } : null); }
            catch (TargetInvocationException e)
            {
                Print("[exception] " + target.GetType().Name + "." + method + ": " + e.InnerException);
                return null;
            }
        }

        static MethodInfo Find(Type type, string name, bool oneArg)
        {
            if (methods.TryGetValue((type, name, oneArg), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (oneArg ? 1 : 0));
            return methods[(type, name, oneArg)] = m;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject g)
            {
                g.transform.parent = null;
                foreach (var x in g.Tree().ToList()) { x.destroyed = true; objects.Remove(x); }
            }
            else if (obj is Component c && obj)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        // Serialized fields start filled as the engine fills them: arrays empty, plain classes new.
        internal static void SetSerializedDefaults(Component c)
        {
            foreach (var f in Serialized(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                var t = f.FieldType;
                if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
                         && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        static IEnumerable<FieldInfo> Serialized(Type type)
        {
            bool engine = type.Assembly == typeof(Object).Assembly;
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        yield return f;
        }

        // Clones the object with its children and components; references into the original's
        // own parts point to the clone's parts.
        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(source, null, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform))
                    foreach (var f in Serialized(from.GetType()))
                        f.SetValue(pair.Value, Remap(f.GetValue(from), map));
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            AwakeTree(copy);
            return original is GameObject ? copy : copy.GetComponent(original.GetType());
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parentTransform = parent;
            parent?.children.Add(copy.transform);
            copy.transform.localPos = source.transform.localPos;
            copy.transform.localRot = source.transform.localRot;
            foreach (var c in source.components.Skip(1))
            {
                var made = (Component)Activator.CreateInstance(c.GetType());
                made.gameObject = copy;
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var mapped)) return mapped;
            if (value is Object[] array && array.Any(x => x != null && map.ContainsKey(x)))
            {
                var copy = (Object[])array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    if (copy[i] != null && map.TryGetValue(copy[i], out var m)) copy[i] = m;
                return copy;
            }
            return value;
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        public static int loadedLevel;
        /// <summary>
        /// Always false, where the engine reports true inside its editor.
        /// </summary>
        public static bool isEditor => false;
        public static void LoadLevel(string name) => EngineHost.RequestScene(EngineHost.SceneIndex(name));
        public static void LoadLevel(int index) => EngineHost.RequestScene(index);
        public static void OpenURL(string url) => EngineHost.Print("[url] " + url);

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
            EngineHost.Print("[quit]");
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed numbers unless the host sets them; the engine reports the real screen size.
        /// </summary>
        public static int width = 800, height = 480, sleepTimeout;
    }

    public enum KeyCode { None, Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // Set by the host: a key down for one frame, the Horizontal axis, the accelerometer, touches.
    public static class Input
    {
        public static Vector3 acceleration;
        public static readonly List<Touch> touches = new List<Touch>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void PressKey(KeyCode key) => down.Add(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static void SetAxis(string name, float value) => axes[name] = value;
        /// <summary>
        /// Returns the host's value unsmoothed, and 0 for an unset axis; the engine smooths
        /// keyboard axes and throws for an axis that isn't set up.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        internal static void EndFrame() => down.Clear();
    }

    // Kept in a file whose path the host sets, so the save outlives the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        public static string FilePath
        {
            get => path;
            set
            {
                path = value;
                values.Clear();
                if (!File.Exists(path)) return;
                foreach (var line in File.ReadAllLines(path))
                {
                    var p = line.Split('\t', 3);
                    values[p[1]] = p[0] == "i" ? int.Parse(p[2]) : p[0] == "f" ? float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture) : (object)p[2];
                }
            }
        }

        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key, int fallback = 0) => values.TryGetValue(key, out var v) && v is int i ? i : fallback;
        public static float GetFloat(string key, float fallback = 0) => values.TryGetValue(key, out var v) && v is float f ? f : fallback;
        public static string GetString(string key, string fallback = "") => values.TryGetValue(key, out var v) && v is string s ? s : fallback;

        /// <summary>
        /// Only this call writes the file, and only once a path is set; the engine also writes
        /// preferences itself when the application quits.
        /// </summary>
        public static void Save()
        {
            if (path == null) return;
            File.WriteAllLines(path, values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t"
                + (p.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : p.Value)));
        }
    }

    public static class Resources
    {
        /// <summary>
        /// A name missing from the host's assets gives a new, empty Texture2D of that name; the
        /// engine returns null.
        /// </summary>
        public static Object Load(string name) =>
            EngineHost.Assets.TryGetValue(name, out var asset) ? asset : new Texture2D { name = name };
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Print("[log] " + message);
        public static void LogError(object message) => EngineHost.Print("[error] " + message);
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }
}
