// Stand-in for Unity's value types and maths (Vector2, Vector3, Quaternion, Color, Rect, Mathf,
// Random): only what the scripts in src/ call. Rotation maths is handed on to System.Numerics,
// whose quaternion product, vector rotation and yaw-pitch-roll order match Unity's.
using Num = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        internal Num.Vector3 N => new Num.Vector3(x, y, z);
        internal static Vector3 From(Num.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);

        public float magnitude => N.Length();
        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.N + b.N);
        public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.N - b.N);
        public static Vector3 operator *(Vector3 a, float d) => From(a.N * d);
        public static Vector3 operator /(Vector3 a, float d) => From(a.N / d);
        // Unity compares vectors approximately.
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).N.LengthSquared() < 9.99999944E-11f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => N.GetHashCode();
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";

        public static Vector3 Scale(Vector3 a, Vector3 b) => From(a.N * b.N);
        public static float Distance(Vector3 a, Vector3 b) => Num.Vector3.Distance(a.N, b.N);
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            if (distance <= maxDistanceDelta || distance == 0f) return target;
            return current + toTarget / distance * maxDistanceDelta;
        }
    }

    public struct Quaternion
    {
        const float Deg = System.MathF.PI / 180f;
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        Num.Quaternion N => new Num.Quaternion(x, y, z, w);
        static Quaternion From(Num.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.N * b.N);
        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(Num.Vector3.Transform(v.N, q.N));
        public static Quaternion Inverse(Quaternion q) => From(Num.Quaternion.Inverse(q.N));
        public static Quaternion Euler(Vector3 e) => From(Num.Quaternion.CreateFromYawPitchRoll(e.y * Deg, e.x * Deg, e.z * Deg));
        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            From(Num.Quaternion.CreateFromAxisAngle(Num.Vector3.Normalize(axis.N), angle * Deg));

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            if (forward.magnitude == 0f) return identity;
            Num.Vector3 f = Num.Vector3.Normalize(forward.N);
            Num.Vector3 r = Num.Vector3.Cross(upwards.N, f);
            r = r.LengthSquared() < 1e-12f ? Num.Vector3.UnitX : Num.Vector3.Normalize(r);
            Num.Vector3 u = Num.Vector3.Cross(f, r);
            // Rows are the images of the x, y and z axes (System.Numerics' row-vector convention).
            var m = new Num.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
            return From(Num.Quaternion.Normalize(Num.Quaternion.CreateFromRotationMatrix(m)));
        }
        public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

        // Unity's order: z, then x, then y; angles in [0, 360).
        public Vector3 eulerAngles
        {
            get
            {
                float m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
                float m12 = 2 * (y * z - w * x), m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
                float ex = System.MathF.Asin(System.Math.Clamp(-m12, -1f, 1f));
                float ey, ez;
                if (System.MathF.Abs(m12) < 0.9999f)
                {
                    ey = System.MathF.Atan2(m02, m22);
                    ez = System.MathF.Atan2(m10, m11);
                }
                else
                {
                    float m00 = 1 - 2 * (y * y + z * z), m20 = 2 * (x * z - w * y);
                    ey = System.MathF.Atan2(-m20, m00);
                    ez = 0;
                }
                return new Vector3(Wrap(ex / Deg), Wrap(ey / Deg), Wrap(ez / Deg));
            }
        }
        static float Wrap(float a)
        {
            a %= 360f;
            if (a < 0) a += 360f;
            return a >= 359.9999f ? 0f : a;
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public static Color red => new Color(1, 0, 0);
        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
        public static Color grey => new Color(0.5f, 0.5f, 0.5f);
        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public static float Pow(float f, float p) => System.MathF.Pow(f, p);
        public static float Floor(float f) => System.MathF.Floor(f);
        public static float PingPong(float t, float length)
        {
            float r = t - System.MathF.Floor(t / (length * 2)) * length * 2;
            return length - System.MathF.Abs(r - length);
        }
    }

    public static class Random
    {
        /// <summary>
        /// Numbers come from System.Random, so a given seed yields a different sequence than
        /// Random.InitState with the same seed yields in Unity.
        /// </summary>
        static System.Random source = new System.Random(0);
        internal static void Seed(int seed) => source = new System.Random(seed);
        // The int form excludes the maximum, the float form includes it.
        public static int Range(int min, int max) => max <= min ? min : source.Next(min, max);
        /// <summary>
        /// NextDouble stays below 1, so max itself is never returned here, while Unity's float
        /// Range can return it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    }
}
