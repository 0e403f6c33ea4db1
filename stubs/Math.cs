// Stand-in for Unity's math types (UnityEngine): vectors, rotations and Mathf, only the members the game calls.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new(0, 0);

        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt(((a.x - b.x) * (a.x - b.x)) + ((a.y - b.y) * (a.y - b.y)));

        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);

        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new(0, 0, 1);

        public Vector3 normalized
        {
            get
            {
                float length = MathF.Sqrt((x * x) + (y * y) + (z * z));
                return length < 1e-5f ? new Vector3() : this * (1 / length);
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + ((b - a) * Mathf.Clamp(t, 0, 1));

        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        private Quaternion(System.Numerics.Quaternion q)
        {
            x = q.X;
            y = q.Y;
            z = q.Z;
            w = q.W;
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            new(System.Numerics.Quaternion.CreateFromAxisAngle(new(axis.x, axis.y, axis.z), angle * Mathf.Deg2Rad));

        // Unity turns around z, then x, then y: the same order as yaw-pitch-roll
        public static Quaternion Euler(float x, float y, float z) =>
            new(System.Numerics.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) =>
            new(System.Numerics.Quaternion.Slerp(new(a.x, a.y, a.z, a.w), new(b.x, b.y, b.z, b.w), Mathf.Clamp(t, 0, 1)));
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180 / MathF.PI;
        internal const float Deg2Rad = MathF.PI / 180;

        public static float Abs(float f) => MathF.Abs(f);

        public static float Atan2(float y, float x) => MathF.Atan2(y, x);

        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        private static readonly System.Random random = new();

        public static int Range(int min, int max) => random.Next(min, max);

        public static float Range(float min, float max) => min + ((float)random.NextDouble() * (max - min));
    }
}
