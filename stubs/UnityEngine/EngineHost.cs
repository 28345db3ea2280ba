// The host's side of the Unity engine stand-in (not part of Unity's API, and never called by the game):
// the settings the engine would take from the device, the scene builder, the frame loop that drives the
// MonoBehaviour life cycle, and the input of the frames to come.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("EZGUI")]
[assembly: InternalsVisibleTo("Plugins")]

namespace UnityEngine
{
    public static class EngineHost
    {
        class Pending
        {
            public MonoBehaviour target;
            public string method;
            public object[] args;
            public float due;
        }

        static readonly List<Pending> pending = new List<Pending>();
        static readonly List<Object> destroyLater = new List<Object>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double lastFrame;
        static bool quit;

        // Builds the named scene's objects; called by Application.LoadLevel/LoadLevelAsync and LoadScene.
        public static Action<string> SceneBuilder;

        // The beginnings of the names of the objects that the game makes and names while it runs, and
        // that no scene or dialog holds: GameObject.Find makes no placeholder for them.
        public static string[] RunTimeNames = new string[0];

        public static int ScreenWidth { get { return Screen.m_width; } set { Screen.m_width = value; } }
        public static int ScreenHeight { get { return Screen.m_height; } set { Screen.m_height = value; } }
        public static bool IsEditor { get { return Application.m_isEditor; } set { Application.m_isEditor = value; } }
        public static RuntimePlatform Platform { get { return Application.m_platform; } set { Application.m_platform = value; } }
        public static string DataPath { get { return Application.m_dataPath; } set { Application.m_dataPath = value; } }
        public static SystemLanguage Language { get { return Application.m_systemLanguage; } set { Application.m_systemLanguage = value; } }

        // True once the app was closed (Quit, or the game's Application.Quit at the end of a frame).
        public static bool HasQuit { get { return quit; } }

        // Destroys every object that isn't DontDestroyOnLoad and builds the named scene now.
        public static void LoadScene(string name)
        {
            foreach (GameObject go in GameObject.Live())
                if (go && go.transform.parent == null && !go.keepOnLoad) Object.DestroyImmediate(go);
            if (SceneBuilder != null) SceneBuilder(name);
        }

        // One frame: time advances by the real time since the last frame (scaled by Time.timeScale);
        // Start runs once, then Update, due Invokes, LateUpdate and OnGUI on the scripts of active
        // objects; at the end the objects given to Destroy go, a level asked for loads, and the input
        // of this frame ends.
        public static void Frame()
        {
            double now = clock.Elapsed.TotalSeconds;
            Time.m_deltaTime = lastFrame == 0 ? 0f : (float)(now - lastFrame) * Time.m_timeScale;
            lastFrame = now;
            Time.m_time += Time.m_deltaTime;
            Time.m_frameCount++;

            foreach (Component c in Scripts()) if (c.NeedsStart()) c.SendMessage("Start");
            Send("Update", true);
            RunDue();
            Send("LateUpdate", true);
            Send("OnGUI", true);

            Object[] doomed;
            lock (destroyLater) { doomed = destroyLater.ToArray(); destroyLater.Clear(); }
            foreach (Object o in doomed) Object.DestroyImmediate(o);

            string level = Application.pendingLevel;
            Application.pendingLevel = null;
            if (level != null) LoadScene(level);
            if (Application.quitRequested) Quit();

            Input.keysDown.Clear();
            Input.keysUp.Clear();
            for (int i = 0; i < 3; i++) Input.buttonsDown[i] = Input.buttonsUp[i] = false;
            Input.touches.Clear();
            Input.m_lastMousePosition = Input.m_mousePosition;
        }

        // Sends OnApplicationQuit to the scripts, once, as the device does when the app is closed.
        public static void Quit()
        {
            if (quit) return;
            quit = true;
            Send("OnApplicationQuit", false);
        }

        // Sends OnApplicationPause(paused) to the scripts, as the device does when the app is left or resumed.
        public static void Pause(bool paused) { Send("OnApplicationPause", false, paused); }

        // Input for the next frame: a key pressed or released in it.
        public static void KeyDown(KeyCode key) { Input.keysDown.Add(key); }
        public static void KeyUp(KeyCode key) { Input.keysUp.Add(key); }

        // The mouse position in screen pixels (origin bottom left); it stays until moved.
        public static void MouseMove(float x, float y) { Input.m_mousePosition = new Vector3(x, y, 0f); }

        // A button goes down in the next frame and stays held until MouseUp.
        public static void MouseDown(int button) { Input.buttons[button] = Input.buttonsDown[button] = true; }
        public static void MouseUp(int button)
        {
            Input.buttons[button] = false;
            Input.buttonsUp[button] = true;
        }

        // A touch in the next frame.
        public static void Touch(TouchPhase phase, float x, float y)
        {
            Touch t = new Touch();
            t.m_phase = phase;
            t.m_position = new Vector2(x, y);
            Input.touches.Add(t);
        }

        // The text the next GUI.TextField returns.
        public static void TypeText(string text) { GUI.typedText = text; }

        // The host's view of the screen: the scene's live objects, whether one is shown (active, and so
        // are its parents), and the components it holds (none added).
        public static GameObject[] Objects() { return GameObject.Live(); }
        public static bool Shown(GameObject go) { return go.Shown; }
        public static Component[] Components(GameObject go) { return go.components.ToArray(); }

        // Seeds UnityEngine.Random, for a repeatable run.
        public static void SeedRandom(int seed) { Random.generator = new System.Random(seed); }

        internal static void DestroyLater(Object obj) { lock (destroyLater) destroyLater.Add(obj); }
        internal static bool IsDestroyedLater(Object obj) { lock (destroyLater) return destroyLater.Contains(obj); }

        internal static void Schedule(MonoBehaviour target, string method, float delay, params object[] args)
        {
            Pending p = new Pending();
            p.target = target;
            p.method = method;
            p.args = args;
            p.due = Time.m_time + delay;
            lock (pending) pending.Add(p);
        }

        // A message to the scene's script that has the method, in the next frame (as a native plug-in's
        // UnitySendMessage arrives).
        internal static void SendToScene(string method, params object[] args)
        {
            Schedule(null, method, 0f, args);
        }

        static void RunDue()
        {
            Pending[] all;
            lock (pending) all = pending.ToArray();
            foreach (Pending p in all)
            {
                if (p.due > Time.m_time) continue;
                lock (pending) pending.Remove(p);
                MonoBehaviour target = p.target == null ? GameObject.FindScript(p.method, p.args.Length) : p.target;
                if (target) target.SendMessage(p.method, p.args);
            }
        }

        static List<Component> Scripts()
        {
            List<Component> list = new List<Component>();
            foreach (GameObject go in GameObject.Live())
                if (go.active && !go.destroyed)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour) list.Add(c);
            return list;
        }

        // To every script of an active object (or only to those that have started).
        static void Send(string method, bool startedOnly, params object[] args)
        {
            foreach (Component c in Scripts())
                if (!c.destroyed && c.gameObject.active && (!startedOnly || c.Started)) c.SendMessage(method, args);
        }
    }
}
