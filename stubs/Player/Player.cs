// Stand-in for the Unity player, the host program around the game: it takes the settings a device would
// give (command-line options), loads the first scene, runs frames in real time (about 30 a second) and
// reads typed commands, one a line, each taking effect between frames. Own code.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

public class Player
{
    const double FrameSeconds = 1.0 / 30;
    const string Usage = "options: [--server HOST:PORT] [--platform editor|Android|IPhonePlayer] [--screen WxH] [--data DIR] [--fb-user ID:NAME] [--fb-friend ID:NAME]...";

    readonly TextWriter output;
    readonly Stopwatch clock = Stopwatch.StartNew();
    // The input of the frames to come, one entry a frame.
    readonly Queue<Action> frameInput = new Queue<Action>();
    double waitUntil;

    public Player(TextWriter output) { this.output = output; }

    public static int Main(string[] args)
    {
        try { Configure(args); }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.Message);
            Console.Error.WriteLine(Usage);
            return 2;
        }
        // The game's log goes to standard error, the answers to the commands to standard output.
        TextWriter answers = Console.Out;
        Console.SetOut(Console.Error);
        new Player(answers).Run(Console.In);
        // The game's network threads don't hold the program open.
        Environment.Exit(0);
        return 0;
    }

    // The settings, from the command-line options.
    public static void Configure(string[] args)
    {
        for (int i = 0; i < args.Length; i++)
        {
            string value = i + 1 < args.Length ? args[i + 1] : null;
            if (value == null) throw new ArgumentException(args[i] + " needs a value");
            switch (args[i++])
            {
            case "--server":
                Scenes.ServerIp = value.Substring(0, value.LastIndexOf(':'));
                Scenes.ServerPort = int.Parse(value.Substring(value.LastIndexOf(':') + 1));
                break;
            case "--platform":
                EngineHost.IsEditor = value == "editor";
                if (value != "editor") EngineHost.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), value, true);
                break;
            case "--screen":
                string[] size = value.Split('x');
                EngineHost.ScreenWidth = int.Parse(size[0]);
                EngineHost.ScreenHeight = int.Parse(size[1]);
                break;
            case "--data":
                EngineHost.DataPath = Path.GetFullPath(value);
                break;
            case "--fb-user":
                Facebook.SetUser(Before(value), After(value));
                break;
            case "--fb-friend":
                Facebook.AddFriend(Before(value), After(value));
                break;
            default:
                throw new ArgumentException("unknown option " + args[i - 1]);
            }
        }
    }

    static string Before(string s) { return s.Substring(0, Math.Max(0, s.IndexOf(':'))); }
    static string After(string s) { return s.Substring(s.IndexOf(':') + 1); }

    // Loads the first scene, runs frames until the game's scene has started, then takes the commands
    // until quit or the end of input, and leaves through OnApplicationQuit.
    public void Run(TextReader input)
    {
        Queue<string> lines = new Queue<string>();
        Thread reader = new Thread(delegate()
        {
            string line;
            do
            {
                line = input.ReadLine();
                lock (lines) lines.Enqueue(line);
            } while (line != null);
        });
        reader.IsBackground = true;

        EngineHost.SceneBuilder = Scenes.Build;
        EngineHost.LoadScene(Scenes.First);
        while (!Scenes.LobbyBuilt) Frame();
        Frame();
        reader.Start();

        while (!EngineHost.HasQuit)
        {
            if (frameInput.Count == 0 && clock.Elapsed.TotalSeconds >= waitUntil)
            {
                string line = null;
                bool got;
                lock (lines) { got = lines.Count > 0; if (got) line = lines.Dequeue(); }
                if (got && (line == null || !Execute(line.Trim()))) break;
            }
            Frame();
        }
        EngineHost.Quit();
    }

    // One frame, with this frame's input, paced to the frame rate.
    void Frame()
    {
        double start = clock.Elapsed.TotalSeconds;
        if (frameInput.Count > 0) frameInput.Dequeue()();
        EngineHost.Frame();
        double left = FrameSeconds - (clock.Elapsed.TotalSeconds - start);
        if (left > 0) Thread.Sleep(TimeSpan.FromSeconds(left));
    }

    // One command; false for quit.
    public bool Execute(string line)
    {
        if (line.Length == 0) return true;
        string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        string rest = line.Substring(words[0].Length).Trim();
        try
        {
            switch (words[0])
            {
            case "click": Click(rest); break;
            case "key":
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), rest, true);
                frameInput.Enqueue(delegate { EngineHost.KeyDown(key); });
                frameInput.Enqueue(delegate { EngineHost.KeyUp(key); });
                break;
            case "tap": Press(Number(words, 1), Number(words, 2), Number(words, 1), Number(words, 2), 1); break;
            case "drag": Press(Number(words, 1), Number(words, 2), Number(words, 3), Number(words, 4), 5); break;
            case "text": EngineHost.TypeText(rest); break;
            case "wait": waitUntil = clock.Elapsed.TotalSeconds + Number(words, 1); break;
            case "show": Show(rest); break;
            case "quit": return false;
            default: output.WriteLine("unknown command: " + words[0] + " (click, key, drag, tap, text, wait, show, quit)"); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            output.WriteLine("bad command: " + line);
        }
        return true;
    }

    static float Number(string[] words, int i) { return float.Parse(words[i], CultureInfo.InvariantCulture); }

    // The EZ GUI control of that name that is on the screen.
    void Click(string name)
    {
        foreach (KeyValuePair<string, GameObject> shown in OnScreen())
            if (shown.Key == name)
            {
                foreach (Component c in EngineHost.Components(shown.Value))
                    if (c is AutoSpriteControlBase && !((AutoSpriteControlBase)c).controlIsEnabled)
                        output.WriteLine("click: " + name + " is disabled");
                AutoSpriteControlBase.Click(shown.Value);
                return;
            }
        output.WriteLine("click: " + name + " is not on the screen");
    }

    // The objects on the screen, each under its name: an object without one is named after its
    // parent and its place there (LIST/0), and a name that is on the screen more than once is
    // numbered from its second (NAME#2).
    List<KeyValuePair<string, GameObject>> OnScreen()
    {
        List<KeyValuePair<string, GameObject>> list = new List<KeyValuePair<string, GameObject>>();
        Dictionary<GameObject, string> labels = new Dictionary<GameObject, string>();
        Dictionary<string, int> seen = new Dictionary<string, int>();
        foreach (GameObject go in EngineHost.Objects())
        {
            if (!EngineHost.Shown(go)) continue;
            string label = Label(go, labels);
            int n;
            seen[label] = n = seen.ContainsKey(label) ? seen[label] + 1 : 1;
            labels[go] = n == 1 ? label : label + "#" + n;
            list.Add(new KeyValuePair<string, GameObject>(labels[go], go));
        }
        return list;
    }

    static string Label(GameObject go, Dictionary<GameObject, string> labels)
    {
        Transform parent = go.transform.parent;
        if (go.name.Length > 0 || parent == null) return go.name;
        string parentLabel;
        if (!labels.TryGetValue(parent.gameObject, out parentLabel)) parentLabel = Label(parent.gameObject, labels);
        for (int i = 0; ; i++)
            if (parent.GetChild(i) == go.transform) return parentLabel + "/" + i;
    }

    // The mouse and a touch go down at the first point, move to the second over the given number of
    // frames, and are released there.
    void Press(float x1, float y1, float x2, float y2, int moves)
    {
        frameInput.Enqueue(delegate
        {
            EngineHost.MouseMove(x1, y1);
            EngineHost.MouseDown(0);
            EngineHost.Touch(TouchPhase.Began, x1, y1);
        });
        for (int i = 1; i <= moves; i++)
        {
            float x = x1 + (x2 - x1) * i / moves, y = y1 + (y2 - y1) * i / moves;
            frameInput.Enqueue(delegate
            {
                EngineHost.MouseMove(x, y);
                EngineHost.Touch(x == x1 && y == y1 ? TouchPhase.Stationary : TouchPhase.Moved, x, y);
            });
        }
        frameInput.Enqueue(delegate
        {
            EngineHost.MouseUp(0);
            EngineHost.Touch(TouchPhase.Ended, x2, y2);
        });
    }

    // Every object on the screen that shows something (a sprite, a control, a text, a block of the
    // board, which has a collider, or a joypot model), or those whose name starts with the prefix: name,
    // screen position, kind (a progress bar with its value) and text.
    // A sprite's frame, where the game set one other than the first (an option's on and off).
    static string Frame(Component sprite)
    {
        if (!(sprite is AutoSpriteBase)) return "";
        int frame = (int)typeof(AutoSpriteBase).GetField("curFrame", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sprite);
        return frame != 0 ? " frame " + frame : "";
    }

    void Show(string prefix)
    {
        Camera camera = Camera.main;
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<string, GameObject> shown in OnScreen())
        {
            GameObject go = shown.Value;
            if (!shown.Key.StartsWith(prefix)) continue;
            string kind = null, text = null;
            foreach (Component c in EngineHost.Components(go))
            {
                if (c is SpriteText) text = ((SpriteText)c).Text;
                else if (c is GUIText) text = ((GUIText)c).text;
                else if (c is UIProgressBar) kind = string.Format(CultureInfo.InvariantCulture, "bar {0:0.00}", ((UIProgressBar)c).Value);
                else if (c is AutoSpriteControlBase && kind == null)
                    kind = ((AutoSpriteControlBase)c).controlIsEnabled ? "button" : "button (disabled)";
                else if (c is SpriteRoot && kind == null) kind = "sprite" + Frame(c);
                else if (c is Collider && kind == null) kind = "block";
                else if (c is Renderer && kind == null) kind = "model";
            }
            Vector3 p = camera == null ? go.transform.position : camera.WorldToScreenPoint(go.transform.position);
            if (kind == null && text == null || p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height) continue;
            sb.AppendFormat(CultureInfo.InvariantCulture, "  {0} ({1:0}, {2:0})", shown.Key, p.x, p.y);
            if (kind != null) sb.Append(" " + kind);
            if (text != null) sb.Append(" \"" + text.Replace("\n", " | ") + "\"");
            sb.AppendLine();
        }
        output.Write("show:" + Environment.NewLine + sb);
        output.Flush();
    }
}
