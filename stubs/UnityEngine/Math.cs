// Stand-in for Unity: vectors, Rect, Color, ColorUtility, Mathf and Random.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public override string ToString() { return "(" + x.ToString("0.##", CultureInfo.InvariantCulture) + ", " + y.ToString("0.##", CultureInfo.InvariantCulture) + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        /// <summary>
        /// Prints only x and y; Unity's Vector3.ToString includes z.
        /// </summary>
        public override string ToString() { return ((Vector2)this).ToString(); }
    }

    public struct Vector2Int
    {
        public int x, y;
        public Vector2Int(int x, int y) { this.x = x; this.y = y; }
    }

    public struct Vector3Int
    {
        public int x, y, z;
        public Vector3Int(int x, int y, int z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1) { }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public static class ColorUtility
    {
        // "#RRGGBB" only
        public static bool TryParseHtmlString(string _s, out Color _c)
        {
            _c = new Color();
            // Unity also accepts #RGB, #RRGGBBAA and colour names; here those give false.
            if (_s == null || _s.Length != 7 || _s[0] != '#' ||
                !int.TryParse(_s.Substring(1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out int _v)) { return false; }
            _c = new Color(((_v >> 16) & 255) / 255f, ((_v >> 8) & 255) / 255f, (_v & 255) / 255f, 1);
            return true;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static float Round(float f) { return (float)Math.Round(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
        /// <summary>
        /// This is looser than Unity, whose tolerance is about a millionth of the larger magnitude
        /// with a tiny absolute floor.
        /// </summary>
        public static bool Approximately(float a, float b) { return Math.Abs(a - b) < 1e-5f * Math.Max(1f, Math.Max(Math.Abs(a), Math.Abs(b))); }
    }

    public static class Random
    {
        static System.Random _r = new System.Random();

        public static void InitState(int seed) { _r = new System.Random(seed); }
        // max left out; a max below min counts down from min
        public static int Range(int min, int max) { return max >= min ? (max == min ? min : _r.Next(min, max)) : min - _r.Next(min - max); }
        /// <summary>
        /// Never returns max; Unity's float Range includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (max - min) * (float)_r.NextDouble(); }
        public static float value { get { return (float)_r.NextDouble(); } }
    }
}
