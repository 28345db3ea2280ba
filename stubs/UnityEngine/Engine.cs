// Stand-in for the Unity engine's run-time services that the game calls: Time, Input, Screen, Application,
// Debug, Resources, Camera and Physics, the asset and component types (TextAsset, Texture2D, AudioSource,
// Animation, ...), WWW and the Unity 3 iOS classes. Values the engine would take from the device come from
// EngineHost. Own code, written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public sealed class Time
    {
        internal static float m_deltaTime, m_time, m_timeScale = 1f;
        internal static int m_frameCount;

        public static float deltaTime { get { return m_deltaTime; } }
        public static float time { get { return m_time; } }
        public static int frameCount { get { return m_frameCount; } }
        public static float timeScale { get { return m_timeScale; } set { m_timeScale = value; } }
    }

    public struct Touch
    {
        internal TouchPhase m_phase;
        internal Vector2 m_position;

        public TouchPhase phase { get { return m_phase; } }
    }

    public sealed class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        internal static readonly bool[] buttons = new bool[3], buttonsDown = new bool[3], buttonsUp = new bool[3];
        internal static Vector3 m_mousePosition, m_lastMousePosition;
        internal static readonly List<Touch> touches = new List<Touch>();

        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static Vector3 mousePosition { get { return m_mousePosition; } }
        public static bool GetMouseButton(int button) { return buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return buttonsDown[button]; }
        public static bool GetMouseButtonUp(int button) { return buttonsUp[button]; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        // "Mouse X" / "Mouse Y": the mouse movement since the last frame, in pixels.
        public static float GetAxis(string axisName)
        {
            if (axisName == "Mouse X") return m_mousePosition.x - m_lastMousePosition.x;
            if (axisName == "Mouse Y") return m_mousePosition.y - m_lastMousePosition.y;
            return 0f;
        }
    }

    public sealed class Screen
    {
        internal static int m_width = 480, m_height = 320;

        public static int width { get { return m_width; } }
        public static int height { get { return m_height; } }
    }

    public sealed class AsyncOperation
    {
    }

    public sealed class Application
    {
        internal static bool m_isEditor = true;
        internal static RuntimePlatform m_platform = RuntimePlatform.WindowsPlayer;
        internal static string m_dataPath = Path.Combine(Path.GetTempPath(), "game-data");
        internal static SystemLanguage m_systemLanguage = SystemLanguage.English;
        internal static string pendingLevel;
        internal static bool quitRequested;

        public static bool isEditor { get { return m_isEditor; } }
        public static RuntimePlatform platform { get { return m_platform; } }
        public static string dataPath { get { return m_dataPath; } }
        public static SystemLanguage systemLanguage { get { return m_systemLanguage; } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            quitRequested = true;
        }

        // The level is loaded at the end of the frame: what isn't DontDestroyOnLoad goes, and the host
        // builds the named scene.
        public static void LoadLevel(string name) { pendingLevel = name; }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            pendingLevel = name;
            return new AsyncOperation();
        }
    }

    public sealed class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public class TextAsset : Object
    {
        internal byte[] m_bytes;

        public byte[] bytes { get { return m_bytes; } }

        // The bytes as UTF-8 text, without a byte order mark.
        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(m_bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
    }

    public class Texture : Object
    {
        internal int m_width, m_height;

        public int width { get { return m_width; } }
        public int height { get { return m_height; } }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { m_width = width; m_height = height; }
    }

    public sealed class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        internal static string Folder
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(Resources).Assembly.Location), "Resources"); }
        }

        // <Resources folder>/<path>.<any extension>, case-insensitively, as a TextAsset. A missing asset is
        // answered as the game's call sites read it: null for the data folders (attribute/, MapFile/), a
        // blank texture for the textures (the OnGUI controls' "UI_Data/..." images, sound/facebookNoPhoto),
        // and a blank prefab for everything else; the block, board and layer prefabs (block_prefeb/)
        // carry a collider, so that a touch finds them (the boards lie behind the blocks), the item icons
        // (UI_data/prefab/itemShop/) are EZ GUI buttons, the joypot's seed, pot and character models
        // (popo_charic/) and the hint's marks (effect_prefab/g5_hint_ef) carry a renderer, the item shop
        // (ui_itemShop) holds its start and difficulty buttons and the difficulty's arrows, a friend
        // list's row (G5_friend_ui_bt1) its name and photo, its Next and Previous rows (G5_friend_ui_bt_1)
        // their label, and the screens and popups (G5_panel/, 1title/) are dialogs: they hold the buttons
        // named after them and the placeholders found while they are open.
        public static Object Load(string path)
        {
            Object found;
            if (loaded.TryGetValue(path, out found)) return found;
            string file = FindFile(Folder, path.Split('/'), 0);
            string lower = path.ToLowerInvariant();
            if (file != null)
            {
                TextAsset asset = new TextAsset();
                asset.m_bytes = File.ReadAllBytes(file);
                found = asset;
            }
            else if (lower.StartsWith("attribute/") || lower.StartsWith("mapfile/"))
                return null;
            else if (lower == "sound/facebooknophoto" || (lower.StartsWith("ui_data/") && !lower.StartsWith("ui_data/prefab/")))
                found = new Texture2D(1, 1);
            else
            {
                GameObject prefab = GameObject.Prefab(path.Substring(path.LastIndexOf('/') + 1));
                if (lower.StartsWith("block_prefeb/")) prefab.AddComponent(typeof(Collider));
                if (lower.StartsWith("block_prefeb/board")) prefab.transform.position = new Vector3(0f, 0f, 1f);
                if (lower.StartsWith("ui_data/prefab/itemshop/")) prefab.transform.GetComponent("UIButton");
                if (lower.StartsWith("popo_charic/") || lower == "effect_prefab/g5_hint_ef") prefab.AddComponent(typeof(Renderer));
                // The item shop holds its start button and the two-player difficulty buttons with their
                // arrows, which it hides or shows (what Release hid while no shop was open is not the shop's).
                if (lower == "ui_data/prefab/ui_itemshop")
                {
                    prefab.AddPlaceholderChild("G5_itemShop_ui_bt_gamePlay");
                    GameObject difficulty = prefab.AddPlaceholderChild("G5_multi_randomM_ui_bt");
                    difficulty.AddPlaceholderChild("G5_multi_ui_bt_left");
                    difficulty.AddPlaceholderChild("G5_multi_ui_bt_right");
                }
                // A friend list's row holds the friend's name and photo, which FriendList fills, and its
                // Next and Previous rows their label.
                if (lower == "ui_data/prefab/scroll/g5_friend_ui_bt1" || lower == "ui_data/prefab/scroll/g5_friend_ui_bt_1") prefab.AddPlaceholderChild("G5_friend_ui_txt_name");
                if (lower == "ui_data/prefab/scroll/g5_friend_ui_bt1") prefab.AddPlaceholderChild("G5_friend_ui_img_photo");
                prefab.dialog = lower.StartsWith("ui_data/prefab/g5_panel/") || lower.StartsWith("1title/");
                if (prefab.dialog) prefab.AddButtons();
                found = prefab;
            }
            found.name = Path.GetFileName(path);
            loaded[path] = found;
            return found;
        }

        static string FindFile(string dir, string[] parts, int i)
        {
            if (!Directory.Exists(dir)) return null;
            if (i == parts.Length - 1)
            {
                foreach (string f in Directory.GetFiles(dir))
                    if (string.Equals(Path.GetFileNameWithoutExtension(f), parts[i], StringComparison.OrdinalIgnoreCase)) return f;
                return null;
            }
            foreach (string d in Directory.GetDirectories(dir))
                if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase))
                {
                    string f = FindFile(d, parts, i + 1);
                    if (f != null) return f;
                }
            return null;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }

    public struct Ray
    {
        internal Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        internal Collider m_collider;

        public Collider collider { get { return m_collider; } }
    }

    // A unit box around its object's position, scaled with it.
    public class Collider : Component
    {
    }

    public sealed class Physics
    {
        // The nearest collider of an active object that the ray passes through.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (GameObject go in GameObject.Live())
            {
                if (!go.active) continue;
                foreach (Component c in go.components)
                {
                    Collider col = c as Collider;
                    float dist;
                    if (col == null || !Hits(ray, go.transform, out dist) || dist >= best) continue;
                    best = dist;
                    hitInfo.m_collider = col;
                }
            }
            return hitInfo.m_collider != null;
        }

        static bool Hits(Ray ray, Transform t, out float dist)
        {
            Vector3 c = t.position, h = Vector3.Mul(t.lossyScale, 0.5f);
            float near = 0f, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { c.x - Math.Abs(h.x), c.y - Math.Abs(h.y), c.z - Math.Abs(h.z) }, hi = { c.x + Math.Abs(h.x), c.y + Math.Abs(h.y), c.z + Math.Abs(h.z) };
            dist = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            dist = near;
            return true;
        }
    }

    // An orthographic camera looking along its forward axis; the screen is Screen.width x Screen.height
    // pixels and shows 2 * orthographicSize world units from bottom to top.
    public class Camera : Component
    {
        float m_size = 5f;

        public float orthographicSize { get { return m_size; } set { m_size = value; } }

        // The first camera of an active object.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.Live())
                    if (go.active)
                        foreach (Component c in go.components)
                            if (c is Camera) return (Camera)c;
                return null;
            }
        }

        public static Camera mainCamera { get { return main; } }

        float UnitsPerPixel { get { return 2f * m_size / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 p)
        {
            Ray ray = new Ray();
            Quaternion q = transform.rotation;
            Vector3 offset = new Vector3((p.x - Screen.width * 0.5f) * UnitsPerPixel, (p.y - Screen.height * 0.5f) * UnitsPerPixel, 0f);
            ray.origin = transform.position + Quaternion.Rotate(q, offset);
            ray.direction = Quaternion.Rotate(q, Vector3.forward);
            return ray;
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Rotate(Quaternion.Inverse(transform.rotation), p - transform.position);
            return new Vector3(v.x / UnitsPerPixel + Screen.width * 0.5f, v.y / UnitsPerPixel + Screen.height * 0.5f, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 offset = new Vector3((v.x - 0.5f) * Screen.width * UnitsPerPixel, (v.y - 0.5f) * 2f * m_size, v.z);
            return transform.position + Quaternion.Rotate(transform.rotation, offset);
        }
    }

    public sealed class Shader : Object
    {
        public static Shader Find(string name)
        {
            Shader s = new Shader();
            s.name = name;
            return s;
        }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
        public Shader shader { get; set; }
    }

    public class Renderer : Component
    {
        Material m_material = new Material();

        public Material material { get { return m_material; } set { m_material = value; } }
    }

    public sealed class AudioSource : Component
    {
        public bool mute { get; set; }
        public void Play() { }
    }

    public sealed class AnimationClip : Object
    {
    }

    public sealed class AnimationState
    {
        internal AnimationClip m_clip;

        public AnimationClip clip { get { return m_clip; } }
    }

    // Legacy animation with no clips (no art exists): a blank default clip, and nothing stays playing.
    public sealed class Animation : Component, IEnumerable
    {
        internal readonly List<AnimationState> states = new List<AnimationState>();
        AnimationClip m_clip = new AnimationClip();

        public AnimationClip clip { get { return m_clip; } set { m_clip = value; } }
        public bool Play() { return false; }
        public bool Play(string animation) { return false; }
        public void CrossFade(string animation) { }
        public void Rewind() { }
        public void Stop() { }
        public bool IsPlaying(string name) { return false; }
        public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
    }

    public sealed class GUIText : Component
    {
        string m_text = "";

        public string text { get { return m_text; } set { m_text = value; } }
    }

    // Reads file:// addresses from disk and http(s) addresses on a background thread of its own, as
    // Unity's WWW does (not the thread pool, whose threads the game's socket callbacks need while an
    // unreachable address hangs); an address that can't be read ends with its error.
    public sealed class WWW
    {
        readonly string m_url;
        volatile bool m_isDone;
        string m_error, m_text;
        internal byte[] m_bytes;

        public WWW(string url)
        {
            m_url = url;
            Thread fetch = new Thread(Fetch);
            fetch.IsBackground = true;
            fetch.Start();
        }

        void Fetch()
        {
            try
            {
                if (m_url.StartsWith("file://")) m_bytes = File.ReadAllBytes(new Uri(m_url).LocalPath);
                else
                {
                    // The host is resolved here first: Mono's WebClient takes thread-pool threads, which an
                    // address that can't be resolved would hold, while the game's connects wait on that pool.
                    Dns.GetHostAddresses(new Uri(m_url).Host);
                    using (WebClient client = new WebClient()) m_bytes = client.DownloadData(m_url);
                }
                m_text = Encoding.UTF8.GetString(m_bytes);
            }
            catch (Exception e) { m_error = e.Message; }
            m_isDone = true;
        }

        public string url { get { return m_url; } }
        public bool isDone { get { return m_isDone; } }
        public string error { get { return m_isDone ? m_error : null; } }
        public string text { get { return m_isDone && m_text != null ? m_text : ""; } }
        public Texture2D texture { get { return m_isDone && m_bytes != null ? new Texture2D(1, 1) : null; } }
    }

    public sealed class iPhoneSettings
    {
        public static iPhoneNetworkReachability internetReachability { get { return iPhoneNetworkReachability.ReachableViaWiFiNetwork; } }
        public static string model { get { return "Pc"; } }
    }

    public sealed class iPhoneUtils
    {
        public static void Vibrate() { Console.WriteLine("Vibrate"); }
        public static void PlayMovie(string path, Color bgColor) { Console.WriteLine("PlayMovie: " + path); }
        public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode) { PlayMovie(path, bgColor); }
    }
}
