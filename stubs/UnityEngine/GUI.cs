// Stand-in for Unity's immediate-mode GUI (GUI, Graphics, GUIStyle, Event): calls are accepted and draw
// nothing; GUI.TextField returns the text the host typed (EngineHost.TypeText). Own code, written from the
// game's calls.
namespace UnityEngine
{
    public enum EventType { Repaint }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public enum TextClipping { Overflow, Clip }

    public enum FontStyle { Normal, Bold }

    public sealed class Event
    {
        static readonly Event repaint = new Event();

        // OnGUI runs once a frame, as the repaint pass.
        public static Event current { get { return repaint; } }
        public EventType type { get { return EventType.Repaint; } }
    }

    public sealed class GUIContent
    {
    }

    public sealed class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; }
    }

    public sealed class GUIStyle
    {
        GUIStyleState m_normal = new GUIStyleState();

        public GUIStyleState normal { get { return m_normal; } set { m_normal = value; } }
        public FontStyle fontStyle { get; set; }
        public TextClipping clipping { get; set; }
    }

    public sealed class GUI
    {
        internal static string typedText;

        public static int depth { get; set; }
        public static Matrix4x4 matrix { get; set; }

        public static void DrawTexture(Rect position, Texture image) { }
        public static void Box(Rect position, string text) { }
        public static void Box(Rect position, GUIContent content) { }
        public static bool Button(Rect position, string text) { return false; }
        public static void Label(Rect position, string text, GUIStyle style) { }

        public static string TextField(Rect position, string text) { return TextField(position, text, -1, null); }

        // The field's text, or what the host typed into it since the last frame.
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
        {
            if (typedText == null) return text;
            string s = typedText;
            typedText = null;
            return maxLength >= 0 && s.Length > maxLength ? s.Substring(0, maxLength) : s;
        }
    }

    public sealed class Graphics
    {
        public static void DrawTexture(Rect screenRect, Texture texture) { }
        public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder) { }
    }
}
