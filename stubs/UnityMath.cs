// Stand-in for the Unity engine's value types and maths (UnityEngine): Vector2, Vector3, Mathf,
// Random and Color, computing for real what the game's scripts call.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 up => new Vector2(0, 1);
        public float sqrMagnitude => x * x + y * y;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);
        public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;

        /// <summary>Unsigned angle in degrees between two directions.</summary>
        public static float Angle(Vector2 from, Vector2 to)
        {
            float lengths = from.magnitude * to.magnitude;
            if (lengths < 1e-10f) return 0;
            return (float)Math.Acos(Mathf.Clamp((from.x * to.x + from.y * to.y) / lengths, -1, 1)) * Mathf.Rad2Deg;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator *(float d, Vector2 a) => a * d;
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 1e-10f;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override bool Equals(object other) => other is Vector2 v && this == v;
        public override int GetHashCode() => HashCode.Combine(x, y);
        public override string ToString() => string.Format("({0:0.00}, {1:0.00})", x, y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() => string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);
        public const float Deg2Rad = (float)(Math.PI / 180);

        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Clamp01(float value) => Clamp(value, 0, 1);
        public static float Min(float a, float b) => a < b ? a : b;
        public static float Max(float a, float b) => a > b ? a : b;
        public static int Max(int a, int b) => a > b ? a : b;
        public static float Abs(float f) => Math.Abs(f);
        /// <summary>1 for zero and above, -1 below.</summary>
        public static float Sign(float f) => f >= 0 ? 1 : -1;
        public static float Floor(float f) => (float)Math.Floor(f);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);

        /// <summary>The shortest signed turn from current to target, in (-180, 180].</summary>
        public static float DeltaAngle(float current, float target)
        {
            float delta = (target - current) % 360f;
            if (delta > 180) delta -= 360;
            else if (delta <= -180) delta += 360;
            return delta;
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>
        /// A seed repeats the same sequence here, but with System.Random's numbers, not the ones
        /// Unity gives for that seed.
        /// </summary>
        public static void InitState(int seed) => generator = new System.Random(seed);

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float min, float max) => min + (max - min) * (float)(generator.Next() / (double)(int.MaxValue - 1));

        /// <summary>An int from min, included, to max, excluded.</summary>
        public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red => new Color(1, 0, 0);
        public static Color white => new Color(1, 1, 1);
    }
}
