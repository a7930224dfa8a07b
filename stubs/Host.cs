// Stand-in for Unity (UnityEngine): the engine loop (Host, not Unity's: what the start program and
// the tests call), and Unity's static services Time, Input/KeyCode, Application, Screen,
// SleepTimeout, Debug and Random. Time is simulated (1/60 s a frame), never the wall clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static List<string> output = new List<string>();
        public static bool quitRequested;

        public static float time { get { return frames / 60f; } }

        internal static int frames;
        internal static double simTime, fixedTime;
        internal static float frameDelta = 1f / 60f, timeScale = 1f, fixedDelta = 0.02f;
        internal static bool inFixed, frameOpen, quitSent;
        internal static int suspend, sceneLoads;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pending = new List<Object>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string activeScene = "", pendingScene, xrDevice = "", pendingXr, dataPath;
        internal static bool xrEnabled;
        internal static float listenerVolume = 1f;
        internal static int targetFrameRate = -1, sleepTimeout = -2;
        internal static System.Random rng = new System.Random(0);
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(),
            released = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static Vector2 mousePending, mouseNow;
        internal static HashSet<long> touching = new HashSet<long>();
        internal static readonly HashSet<long> ignored = new HashSet<long>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        public static void Print(string line)
        {
            Console.Out.WriteLine(line);
            output.Add(line);
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void KeyDown(KeyCode key) { if (held.Add(key)) pressed.Add(key); }
        public static void KeyUp(KeyCode key) { if (held.Remove(key)) released.Add(key); }
        public static void MouseDown(int button) { KeyDown(KeyCode.Mouse0 + button); }
        public static void MouseUp(int button) { KeyUp(KeyCode.Mouse0 + button); }
        public static void SetMouseDelta(float x, float y) { mousePending = new Vector2(x, y); }

        // Destroys everything without OnDestroy or further frames and clears all stand-in state.
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear(); components.Clear(); coroutines.Clear(); pending.Clear(); scenes.Clear();
            held.Clear(); pressed.Clear(); released.Clear(); down.Clear(); up.Clear();
            touching.Clear(); ignored.Clear(); output.Clear();
            frames = 0; simTime = 0; fixedTime = 0; frameDelta = 1f / 60f; timeScale = 1f; fixedDelta = 0.02f;
            inFixed = false; frameOpen = false; quitSent = false; quitRequested = false; suspend = 0; sceneLoads = 0;
            activeScene = ""; pendingScene = null; xrDevice = ""; pendingXr = null; xrEnabled = false; dataPath = null;
            listenerVolume = 1f; targetFrameRate = -1; sleepTimeout = -2; rng = new System.Random(0);
            mousePending = Vector2.zero; mouseNow = Vector2.zero;
        }

        public static void Run(float seconds)
        {
            int n = Math.Max(1, (int)Math.Ceiling(seconds * 60.0 - 0.001));
            for (int i = 0; i < n; i++) Frame();
        }

        // One frame: scene load, fixed steps (FixedUpdate then physics), Update, coroutines,
        // LateUpdate, end-of-frame coroutines, destroys.
        public static void Frame()
        {
            frames++;
            frameOpen = true;
            down.Clear(); down.UnionWith(pressed); pressed.Clear();
            up.Clear(); up.UnionWith(released); released.Clear();
            mouseNow = mousePending; mousePending = Vector2.zero;
            if (pendingXr != null) { xrDevice = pendingXr; pendingXr = null; xrEnabled = false; }
            if (pendingScene != null) LoadPendingScene();

            frameDelta = timeScale / 60f;
            simTime += frameDelta;
            RunStarts();
            while (fixedTime + fixedDelta <= simTime + 1e-6)
            {
                fixedTime += fixedDelta;
                RunStarts();
                inFixed = true;
                Dispatch("FixedUpdate");
                Physics.Step(fixedDelta);
                inFixed = false;
            }
            RunStarts();
            Dispatch("Update");
            RunCoroutines(false);
            RunStarts();
            Dispatch("LateUpdate");
            frameOpen = false;
            RunCoroutines(true);
            while (pending.Count > 0)
            {
                Object o = pending[0];
                pending.RemoveAt(0);
                DestroyNow(o);
            }
            if (quitRequested && !quitSent)
            {
                quitSent = true;
                foreach (Component c in components.ToArray())
                {
                    if (c is MonoBehaviour && c.awoken && c.gameObject.activeInHierarchy) Send(c, "OnApplicationQuit", null);
                }
            }
        }

        static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject g in objects.ToArray())
            {
                if (!g.destroyed && (object)g.transform.p == null && !g.keep) DestroyNow(g);
            }
            activeScene = name;
            sceneLoads++;
            Print("[scene] " + name);
            // Built with Awake held back, then woken whole: Awake sees complete hierarchies.
            suspend++;
            try { scenes[name](); }
            catch (Exception e) { LogException(e); }
            finally { suspend--; }
            foreach (GameObject g in objects.ToArray())
            {
                if ((object)g.transform.p == null) WakeTree(g);
            }
        }

        internal static Component Attach(GameObject g, Component c)
        {
            c.go = g;
            g.components.Add(c);
            components.Add(c);
            return c;
        }

        internal static void Wake(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            c.OnAwake();
            Send(c, "Awake", null);
        }

        internal static void WakeTree(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
            {
                if (!g.activeInHierarchy) return;
                Wake(c);
            }
            foreach (Transform child in g.transform.children.ToArray()) WakeTree(child.gameObject);
        }

        static void RunStarts()
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if ((object)b == null || b.started || !b.awoken || !b.isActiveAndEnabled) continue;
                b.started = true;
                Send(b, "Start", null);
            }
        }

        static void Dispatch(string message)
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if ((object)b != null && b.started && b.isActiveAndEnabled) Send(b, message, null);
            }
        }

        // Finds the message by name, any visibility, up the class chain; invoked once (a virtual
        // one dispatches to the override). Exceptions are printed and the frame goes on.
        internal static void Send(Component c, string message, object arg)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if ((object)b == null) return;
            MethodInfo m = FindMessage(b.GetType(), message);
            if (m == null) return;
            try
            {
                object result = m.Invoke(b, m.GetParameters().Length == 1 ? new object[] { arg } : null);
                IEnumerator routine = result as IEnumerator;
                if (routine != null) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
        }

        static MethodInfo FindMessage(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!messages.TryGetValue(type, out byName)) messages[type] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo found;
            if (byName.TryGetValue(name, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != name || mi.IsGenericMethod) continue;
                    ParameterInfo[] ps = mi.GetParameters();
                    // Only methods with no parameters or one Collision parameter are matched, so a
                    // message with another argument type, such as OnTriggerEnter(Collider), is
                    // never called here, while Unity calls it.
                    if (ps.Length == 0 || (ps.Length == 1 && ps[0].ParameterType == typeof(Collision))) { found = mi; break; }
                }
            }
            byName[name] = found;
            return found;
        }

        internal static void LogException(Exception e)
        {
            string frame = "";
            if (e.StackTrace != null)
            {
                frame = e.StackTrace.Split('\n')[0].Trim();
                int i = frame.IndexOf(" in ", StringComparison.Ordinal);
                if (i > 0) frame = frame.Substring(0, i);
                frame = " (" + frame + ")";
            }
            Debug.LogError(e.GetType().Name + ": " + e.Message + frame);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.routine = routine;
            coroutines.Add(co);
            Step(co);
            return co;
        }

        // null resumes next frame after Update; WaitForEndOfFrame at this frame's end (or the
        // next one's if this frame's end has begun).
        static void Step(Coroutine co)
        {
            bool more = false;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { LogException(e); }
            if (co.done) return;
            if (!more)
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            co.atEnd = co.routine.Current is WaitForEndOfFrame;
            co.frame = co.atEnd && frameOpen ? frames : frames + 1;
        }

        static void RunCoroutines(bool atEnd)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.atEnd != atEnd || co.frame > frames) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    coroutines.Remove(co);
                    continue;
                }
                Step(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!ReferenceEquals(co.owner, owner)) continue;
                co.done = true;
                coroutines.Remove(co);
            }
        }

        // Unity stops the coroutines of a deactivated object.
        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner.gameObject.activeInHierarchy) continue;
                co.done = true;
                coroutines.Remove(co);
            }
        }

        // Runs OnDestroy (on components that had Awake), then marks the object, and for a
        // GameObject its components and children, as destroyed.
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject g = o as GameObject;
            Component c = o as Component;
            if ((object)g != null)
            {
                List<GameObject> tree = new List<GameObject>();
                CollectTree(g, tree);
                foreach (GameObject x in tree)
                {
                    foreach (Component k in x.components.ToArray()) if (k.awoken && !k.destroyed) Send(k, "OnDestroy", null);
                }
                if ((object)g.transform.p != null) g.transform.p.children.Remove(g.transform);
                foreach (GameObject x in tree)
                {
                    x.destroyed = true;
                    objects.Remove(x);
                    foreach (Component k in x.components)
                    {
                        k.destroyed = true;
                        components.Remove(k);
                    }
                }
            }
            else if ((object)c != null)
            {
                // Unity does not silently skip a Transform here: it logs an error saying a
                // Transform component can't be destroyed and the game object should be destroyed
                // instead.
                if (c is Transform) return;
                if (c.awoken) Send(c, "OnDestroy", null);
                c.destroyed = true;
                c.go.components.Remove(c);
                components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void CollectTree(GameObject g, List<GameObject> tree)
        {
            tree.Add(g);
            foreach (Transform child in g.transform.children) CollectTree(child.gameObject, tree);
        }
    }

    public static class Time
    {
        // Inside FixedUpdate (and the physics step) this is the fixed step, as in Unity.
        public static float deltaTime { get { return Host.inFixed ? Host.fixedDelta : Host.frameDelta; } }
        public static float fixedDeltaTime { get { return Host.fixedDelta; } set { Host.fixedDelta = value; } }
        public static float time { get { return (float)(Host.inFixed ? Host.fixedTime : Host.simTime); } }
        public static float timeScale { get { return Host.timeScale; } set { Host.timeScale = Math.Max(0f, value); } }
    }

    /// <summary>
    /// Members take consecutive values from 0 and only a subset exists, unlike Unity's KeyCode,
    /// where for example A is 97, so integer casts of key codes differ from Unity.
    /// </summary>
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) { return Host.held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return Host.down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Host.up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

        // Keys give -1, 0 or 1 with no smoothing; the mouse axes give the host's delta.
        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal": return Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A);
                case "Vertical": return Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);
                case "Mouse X": return Host.mouseNow.x;
                case "Mouse Y": return Host.mouseNow.y;
            }
            throw new ArgumentException("Input Axis " + axisName + " is not setup.");
        }

        static float Axis(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1f : 0f; }
    }

    public static class Application
    {
        /// <summary>
        /// Unity's property is read-only and names a per-platform user data folder; here it can be
        /// set, it falls back to a "persistent" folder under the working directory, and the
        /// directory is created on every read.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Host.dataPath ?? Path.Combine(Directory.GetCurrentDirectory(), "persistent");
                Directory.CreateDirectory(path);
                return path;
            }
            set { Host.dataPath = value; }
        }

        /// <summary>
        /// The value is only stored; simulated frames stay 1/60 s apart whatever it is set to,
        /// whereas Unity uses it to pace frames.
        /// </summary>
        public static int targetFrameRate { get { return Host.targetFrameRate; } set { Host.targetFrameRate = value; } }
        /// <summary>
        /// Fixed at true, while in Unity it is false in the Editor outside Play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }

        /// <summary>
        /// Unlike Unity, nothing stops: this sets a flag, OnApplicationQuit goes out once at the
        /// end of the current or next frame, and Host.Run keeps running frames afterwards.
        /// </summary>
        public static void Quit()
        {
            Host.quitRequested = true;
            Host.Print("[app] quit");
        }
    }

    public static class Screen
    {
        public static int sleepTimeout { get { return Host.sleepTimeout; } set { Host.sleepTimeout = value; } }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print(Text(message)); }
        public static void LogWarning(object message) { Host.Print("[warning] " + Text(message)); }
        public static void LogError(object message) { Host.Print("[error] " + Text(message)); }
        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }

    /// <summary>
    /// The generator is seeded with 0 at start and on each Host.Reset, so every run gives the same
    /// sequence, unlike Unity, which seeds from an arbitrary value such as the clock.
    /// </summary>
    public static class Random
    {
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : Host.rng.Next(minInclusive, maxExclusive);
        }

        /// <summary>
        /// NextDouble is below 1, so this in practice never returns maxInclusive, whereas Unity's
        /// float Range can return the maximum.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)Host.rng.NextDouble() * (maxInclusive - minInclusive);
        }
    }
}
