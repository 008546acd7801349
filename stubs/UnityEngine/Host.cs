// Plain stand-in of the Unity engine (not Unity): the frame loop and scenes (Host, stand-in only),
// SceneManager, Time, Input, KeyCode.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // Stand-in only, not a Unity member: what a host program calls to load scenes, run frames and deliver input.
    public static class Host
    {
        public static float FrameStep = 1f / 60f;     // real seconds per frame
        public static bool QuitRequested;
        public static List<string> GuiLines = new List<string>();
        public static List<string> Errors = new List<string>();   // exceptions thrown by script messages (logged, then the frame goes on, as in Unity)
        public static string SceneName;

        internal class Call { public MonoBehaviour target; public string method; public double due; public float rate; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static List<Call> invokes = new List<Call>();
        internal static double now;                   // scaled game time
        internal static string pressedGui;
        static string pendingPress;
        static string pendingScene;
        static double fixedAcc;
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), wasHeld = new HashSet<KeyCode>(),
            down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        internal static void Register(GameObject g) { g.inScene = true; objects.Add(g); }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        // Loads a scene now: the loaded scene's objects are destroyed and the builder runs.
        public static void Open(string scene)
        {
            if (!scenes.TryGetValue(scene, out Action build)) throw new ArgumentException("no scene registered as \"" + scene + "\"");
            foreach (var g in objects.ToArray()) Kill(g);
            objects.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            pendingScene = null;
            Physics2D.Reset();
            SceneName = scene;
            build();
        }

        public static void SetKey(KeyCode k, bool isHeld)
        {
            if (isHeld) held.Add(k); else held.Remove(k);
        }

        public static void PressGui(string label) { pendingPress = label; }

        public static void SetPrefsFile(string path) { PlayerPrefs.Load(path); }

        // Takes go and its children out of the scene (a prefab asset): no messages, not found, not destroyed by a scene load.
        public static void KeepOut(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            foreach (Transform c in go.transform) KeepOut(c.gameObject);
        }

        public static GameObject FindAny(string name)
        {
            foreach (var g in objects)
                if (g.name == name) return g;
            return null;
        }

        public static void PointerDown(GameObject go, Vector2 pos)
        {
            foreach (var c in go.components.ToArray())
                if (c is EventSystems.IPointerDownHandler h) h.OnPointerDown(new EventSystems.PointerEventData { position = pos });
        }
        public static void PointerUp(GameObject go, Vector2 pos)
        {
            foreach (var c in go.components.ToArray())
                if (c is EventSystems.IPointerUpHandler h) h.OnPointerUp(new EventSystems.PointerEventData { position = pos });
        }
        public static void Drag(GameObject go, Vector2 pos)
        {
            foreach (var c in go.components.ToArray())
                if (c is EventSystems.IDragHandler h) h.OnDrag(new EventSystems.PointerEventData { position = pos });
        }

        // Drops all objects (scene builders kept) and resets time, keys, invokes and GUI (for tests).
        public static void Reset()
        {
            foreach (var g in objects.ToArray()) Kill(g);
            objects.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            pendingScene = null;
            pendingPress = pressedGui = null;
            Physics2D.Reset();
            held.Clear(); wasHeld.Clear(); down.Clear(); up.Clear();
            GuiLines.Clear();
            Errors.Clear();
            Random.rng = new System.Random(1);
            now = 0; fixedAcc = 0;
            FrameStep = 1f / 60f;
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
            QuitRequested = false;
            SceneName = null;
        }

        // One frame: keys, Start, fixed steps with physics, Update, Invoke, OnGUI, then end of frame.
        public static void Frame()
        {
            float dt = FrameStep * Time.timeScale;
            now += dt;
            Time.time = (float)now;

            down.Clear(); up.Clear();
            foreach (var k in held) if (!wasHeld.Contains(k)) down.Add(k);
            foreach (var k in wasHeld) if (!held.Contains(k)) up.Add(k);
            wasHeld = new HashSet<KeyCode>(held);

            RunStarts();

            fixedAcc += dt;
            while (fixedAcc >= Physics2D.Step - 1e-7)
            {
                fixedAcc -= Physics2D.Step;
                Time.deltaTime = Physics2D.Step;
                SendAll("FixedUpdate");
                Physics2D.Simulate();
            }
            Time.deltaTime = dt;

            SendAll("Update");
            RunInvokes();

            GuiLines = new List<string>();
            pressedGui = pendingPress;
            pendingPress = null;
            SendAll("OnGUI");
            pressedGui = null;

            EndOfFrame();
        }

        static void RunStarts()
        {
            bool again = true;
            for (int round = 0; again && round < 100; round++)
            {
                again = false;
                foreach (var g in objects.ToArray())
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour mb && !mb.started && mb.enabled && !mb.destroyed && g.activeInHierarchy)
                        {
                            mb.started = true;
                            again = true;
                            Send(mb, "Start", null);
                        }
            }
        }

        static void SendAll(string message)
        {
            foreach (var g in objects.ToArray())
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb && mb.started && mb.enabled && !mb.destroyed && g.activeInHierarchy)
                        Send(mb, message, null);
        }

        static void RunInvokes()
        {
            foreach (var call in invokes.ToArray())
            {
                if (!invokes.Contains(call)) continue;
                if (call.target.destroyed) { invokes.Remove(call); continue; }
                for (int guard = 0; call.due <= now + 1e-7 && guard < 1000; guard++)
                {
                    if (call.rate <= 0) invokes.Remove(call);
                    else call.due += call.rate;
                    Send(call.target, call.method, null);
                    if (call.rate <= 0 || !invokes.Contains(call)) break;
                }
            }
        }

        static void EndOfFrame()
        {
            var dying = pendingDestroy.ToArray();
            pendingDestroy.Clear();
            foreach (var o in dying)
            {
                if (o.destroyed) continue;
                if (o is GameObject g) Kill(g);
                else if (o is Component c && !(c is Transform)) { c.go.components.Remove(c); c.destroyed = true; }
                else o.destroyed = true;
            }
            if (pendingScene != null) Open(pendingScene);
            PlayerPrefs.SaveIfChanged();
        }

        // Destroys an object now, children with it.
        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            foreach (var c in g.transform.children.ToArray()) Kill(c.gameObject);
            if (g.transform.parentT != null && !g.transform.parentT.destroyed) g.transform.parentT.children.Remove(g.transform);
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            objects.Remove(g);
        }

        internal static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("no scene registered as \"" + name + "\"");
            pendingScene = name;
        }

        // No-argument messages take methods without parameters; the physics messages also one taking their argument.
        static bool Fits(ParameterInfo[] ps, object arg)
        {
            return ps.Length == 0 || (arg != null && ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(arg));
        }

        // Calls a message by name through the class hierarchy, private methods of base classes included.
        internal static void Send(MonoBehaviour target, string name, object arg)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo mi))
            {
                for (Type t = type; t != null && mi == null; t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && Fits(m.GetParameters(), arg)) { mi = m; break; }
                methods[(type, name)] = mi;
            }
            if (mi == null) return;
            try
            {
                mi.Invoke(target, mi.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                var inner = e.InnerException ?? e;
                string text = type.Name + "." + name + ": " + inner.GetType().Name + " " + (inner.StackTrace ?? "").Split('\n')[0].Trim();
                Errors.Add(text);
                Console.Error.WriteLine(text);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // The scene changes at the end of the frame, built by the builder the host registered under that name.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Host.LoadScene(sceneName); }
        public static void LoadSceneAsync(string sceneName) { Host.LoadScene(sceneName); }
    }
}

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;    // Host.FrameStep x timeScale (0.02 inside FixedUpdate)
        public static float time;         // scaled total
        public static float timeScale = 1f;
    }

    public enum KeyCode { None, A, E, S, LeftShift, F2, F3 }

    // Key state set by the host before a frame; Down and Up are true only in the frame of the change.
    public static class Input
    {
        public static bool GetKey(KeyCode k) { return Host.wasHeld.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return Host.down.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { return Host.up.Contains(k); }
    }
}
