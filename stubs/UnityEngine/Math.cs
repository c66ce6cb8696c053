// Stand-in for the Unity engine: vectors, quaternions, matrices, rects and Mathf, with System.Numerics doing the arithmetic.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 right => new Vector3(1f, 0f, 0f);
        /// <summary>
        /// Any index other than 0 or 1 gives z here, whereas Unity throws for indexes outside 0 to
        /// 2.
        /// </summary>
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
        internal N.Vector3 n => new N.Vector3(x, y, z);
        internal static Vector3 of(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => of(a.n + b.n);
        public static Vector3 operator -(Vector3 a, Vector3 b) => of(a.n - b.n);
        public static Vector3 operator *(Vector3 a, float d) => of(a.n * d);
        public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a.n, b.n);
        public static float Dot(Vector3 a, Vector3 b) => N.Vector3.Dot(a.n, b.n);
        public static Vector3 Cross(Vector3 a, Vector3 b) => of(N.Vector3.Cross(a.n, b.n));
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);
        internal N.Quaternion n => new N.Quaternion(x, y, z, w);
        static Quaternion of(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
        public static Quaternion AngleAxis(float angle, Vector3 axis) => of(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.n), angle * Mathf.Deg2Rad));
        // Unity's order: z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, new Vector3(0f, 0f, 1f));
        public static Quaternion Inverse(Quaternion q) => of(N.Quaternion.Inverse(q.n));
        public static Quaternion operator *(Quaternion a, Quaternion b) => of(a.n * b.n);
        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.of(N.Vector3.Transform(v.n, q.n));

        // Read back from the turned axes, each angle in 0..360.
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * new Vector3(0f, 0f, 1f), r = this * Vector3.right, u = this * Vector3.up;
                return new Vector3(Wrap(Math.Asin(Math.Clamp(-f.y, -1f, 1f))), Wrap(Math.Atan2(f.x, f.z)), Wrap(Math.Atan2(r.y, u.y)));
            }
        }

        static float Wrap(double radians)
        {
            float degrees = (float)(radians * 180 / Math.PI + 360) % 360f;
            return degrees >= 360f ? 0f : degrees;
        }
    }

    public struct Matrix4x4
    {
        internal N.Matrix4x4 m;
        public static Matrix4x4 identity => new Matrix4x4 { m = N.Matrix4x4.Identity };
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 { m = N.Matrix4x4.CreateScale(s.n) * N.Matrix4x4.CreateFromQuaternion(q.n) * N.Matrix4x4.CreateTranslation(pos.n) };
        internal Vector2 Map(float x, float y)
        {
            N.Vector2 p = N.Vector2.Transform(new N.Vector2(x, y), m);
            return new Vector2(p.X, p.Y);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180f / MathF.PI, Deg2Rad = MathF.PI / 180f;
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Round(float f) => MathF.Round(f);
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    }
}
