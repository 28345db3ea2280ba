// Stand-in for Unity's math types (Vector2, Vector3, Quaternion, Color, Rect, Matrix4x4, Mathf, Random),
// with the engine's definitions: Euler angles in degrees applied z, x, then y; Lerp and Slerp clamp t;
// Random.Range(int, int) excludes its maximum. Own code, written from the game's calls.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }

        public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        /// <summary>
        /// Scale, Cross, Dot and magnitude are internal here, though public in Unity, and this stub
        /// defines no Vector3 times float operator, which Unity has.
        /// </summary>
        internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        internal static Vector3 Mul(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        internal static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        internal float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return a + Mul(b - a, t);
        }

        // Turns the direction of a towards b and moves the length from |a| to |b|.
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            float ma = a.magnitude, mb = b.magnitude;
            if (ma < 1e-6f || mb < 1e-6f) return Lerp(a, b, t);
            Vector3 da = Mul(a, 1f / ma), db = Mul(b, 1f / mb);
            float angle = (float)Math.Acos(Math.Max(-1f, Math.Min(1f, Dot(da, db))));
            if (angle < 1e-4f) return Lerp(a, b, t);
            Vector3 axis = Cross(da, db);
            if (axis.magnitude < 1e-6f) axis = Math.Abs(da.x) < 0.9f ? Cross(da, right) : Cross(da, up);
            axis = Mul(axis, 1f / axis.magnitude);
            Vector3 dir = Quaternion.Rotate(Quaternion.AngleAxis(angle * t * Mathf.Rad2Deg, axis), da);
            return Mul(dir, ma + (mb - ma) * t);
        }

        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public struct Quaternion
    {
        /// <summary>
        /// Only y is public here, while Unity's x, z and w are public fields too, and its
        /// four-float constructor is public.
        /// </summary>
        internal float x, z, w;
        public float y;

        internal Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public Vector3 eulerAngles
        {
            get
            {
                float m12 = 2f * (y * z - w * x), m10 = 2f * (x * y + w * z), m11 = 1f - 2f * (x * x + z * z);
                float m02 = 2f * (x * z + w * y), m22 = 1f - 2f * (x * x + y * y);
                float ax = (float)Math.Asin(Math.Max(-1f, Math.Min(1f, -m12)));
                return new Vector3(Deg(ax), Deg((float)Math.Atan2(m02, m22)), Deg((float)Math.Atan2(m10, m11)));
            }
            set { this = Euler(value); }
        }

        static float Deg(float rad)
        {
            float d = rad * Mathf.Rad2Deg % 360f;
            return d < 0f ? d + 360f : d;
        }

        internal static Quaternion Euler(Vector3 e)
        {
            Vector3 h = Vector3.Mul(e, Mathf.Deg2Rad * 0.5f);
            Quaternion qx = new Quaternion((float)Math.Sin(h.x), 0f, 0f, (float)Math.Cos(h.x));
            Quaternion qy = new Quaternion(0f, (float)Math.Sin(h.y), 0f, (float)Math.Cos(h.y));
            Quaternion qz = new Quaternion(0f, 0f, (float)Math.Sin(h.z), (float)Math.Cos(h.z));
            return Multiply(Multiply(qy, qx), qz);
        }

        internal static Quaternion AngleAxis(float degrees, Vector3 axis)
        {
            float h = degrees * Mathf.Deg2Rad * 0.5f, s = (float)Math.Sin(h);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
        }

        internal static Quaternion Multiply(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        internal static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Mul(Vector3.Cross(u, v), 2f);
            return v + Vector3.Mul(t, q.w) + Vector3.Cross(u, t);
        }
    }

    public struct Color
    {
        public float r, g, b;
        /// <summary>
        /// Alpha is internal in this stub, while Unity's Color.a is public.
        /// </summary>
        internal float a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }

        public static Color red { get { return new Color(1f, 0f, 0f); } }
        public static Color white { get { return new Color(1f, 1f, 1f); } }
        public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f); } }
        public static Color black { get { return new Color(0f, 0f, 0f); } }

        // The text form EZ GUI takes as an inline colour in a SpriteText (the joypot prices and levels).
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public struct Rect
    {
        /// <summary>
        /// x is internal here, unlike Unity's public Rect.x.
        /// </summary>
        internal float x;
        public float y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public float xMin { get { return x; } set { width += x - value; x = value; } }
        public float yMin { get { return y; } set { height += y - value; y = value; } }
        public float xMax { get { return x + width; } set { width = value - x; } }
        public float yMax { get { return y + height; } set { height = value - y; } }

        public bool Contains(Vector3 p) { return p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax; }
    }

    public struct Matrix4x4
    {
        /// <summary>
        /// Unity's Matrix4x4 holds sixteen elements, while this stub keeps only the translation,
        /// rotation and scale given to TRS and does no matrix math.
        /// </summary>
        internal Vector3 translation, scale;
        internal Quaternion rotation;

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Matrix4x4 m = new Matrix4x4();
            m.translation = pos;
            m.rotation = q;
            m.scale = s;
            return m;
        }
    }

    public struct Mathf
    {
        /// <summary>
        /// Deg2Rad, Rad2Deg and Clamp01 are internal here, but public in Unity's Mathf.
        /// </summary>
        internal const float Deg2Rad = (float)(Math.PI / 180.0), Rad2Deg = (float)(180.0 / Math.PI);

        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int value) { return Math.Abs(value); }
        internal static float Clamp01(float t) { return t < 0f ? 0f : t > 1f ? 1f : t; }
    }

    public sealed class Random
    {
        internal static System.Random generator = new System.Random();

        // An int from min up to, and not including, max (min where max <= min).
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
    }
}
