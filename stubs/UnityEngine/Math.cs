// Stand-ins for Unity's value types and helpers (Vector2, Vector3, Quaternion, Color, Mathf,
// Random, Time). Not Unity: plain replacements with the members the game's scripts call. Quaternion
// only holds a rotation about Z, since the game is 2D.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        internal static Vector3 one => new Vector3(1, 1, 1);

        internal float magnitude => Mathf.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
            => Distance(current, target) <= maxDistanceDelta ? target : current + (target - current).normalized * maxDistanceDelta;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero => new Vector2(0, 0);

        internal float magnitude => Mathf.Sqrt(x * x + y * y);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static bool operator ==(Vector2 a, Vector2 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public override bool Equals(object other) => other is Vector2 v && this == v;
        public override int GetHashCode() => (x, y).GetHashCode();
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
    }

    public struct Quaternion
    {
        /// <summary>Rotation about Z in degrees.</summary>
        internal readonly float angle;

        internal Quaternion(float angle) { this.angle = angle; }

        public static Quaternion identity => new Quaternion(0);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        internal static Color white => new Color(1, 1, 1);

        public static Color Lerp(Color x, Color y, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }
    }

    public static class Mathf
    {
        internal const float Deg2Rad = (float)Math.PI / 180f;
        internal const float Rad2Deg = 180f / (float)Math.PI;

        public static float Abs(float f) => Math.Abs(f);
        internal static float Sqrt(float f) => (float)Math.Sqrt(f);
        internal static float Sin(float f) => (float)Math.Sin(f);
        internal static float Cos(float f) => (float)Math.Cos(f);
        internal static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static float Max(float a, float b) => Math.Max(a, b);
        internal static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        internal static float Clamp01(float value) => Clamp(value, 0, 1);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
    }

    /// <summary>Seeded so that runs and tests repeat.</summary>
    public static class Random
    {
        /// <summary>
        /// Unlike Unity, which seeds its generator at random when the player starts, this one
        /// starts at seed 0 and Engine.Reset reseeds it, so shake offsets and other rolls repeat on
        /// every run.
        /// </summary>
        static System.Random random = new System.Random(0);

        internal static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>An int from min (inclusive) to max (exclusive); with max below min, from max (exclusive) to min.</summary>
        public static int Range(int min, int max) => max >= min ? min + random.Next(max - min) : min - random.Next(min - max);

        /// <summary>A float from min to max, both inclusive.</summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    /// <summary>
    /// Unlike Unity, whose deltaTime is the measured length of the last frame, every frame here
    /// lasts 0.02 s. Engine.Run(1) therefore plays 50 frames, and the camera shake keeps 90% of
    /// itself each frame (0.02 × 5 = 0.1).
    /// </summary>
    public static class Time
    {
        /// <summary>The fixed frame step, in seconds.</summary>
        public static float deltaTime { get; internal set; } = 0.02f;
        /// <summary>Game time at the start of this frame.</summary>
        public static float time { get; internal set; }
    }
}
