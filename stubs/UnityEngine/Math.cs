// Stand-in for the Unity engine (UnityEngine): vectors, matrices, colours and Mathf, with real
// arithmetic and real gradient noise. Nothing here is the engine's own code.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

        public override string ToString() => "(" + x + ", " + y + ")";
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;

        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    /// <summary>A 4×4 matrix given by its four columns.</summary>
    public struct Matrix4x4
    {
        private readonly Vector4[] columns;

        public Matrix4x4(Vector4 column0, Vector4 column1, Vector4 column2, Vector4 column3)
        {
            columns = new[] { column0, column1, column2, column3 };
        }

        /// <summary>The point (x, y, z, 1) times the matrix, divided by the resulting w.</summary>
        public Vector3 MultiplyPoint(Vector3 point)
        {
            Vector4 c0 = columns[0], c1 = columns[1], c2 = columns[2], c3 = columns[3];
            float x = c0.x * point.x + c1.x * point.y + c2.x * point.z + c3.x;
            float y = c0.y * point.x + c1.y * point.y + c2.y * point.z + c3.y;
            float z = c0.z * point.x + c1.z * point.y + c2.z * point.z + c3.z;
            float w = c0.w * point.x + c1.w * point.y + c2.w * point.z + c3.w;
            return new Vector3(x / w, y / w, z / w);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black => new Color(0, 0, 0);
        public static Color white => new Color(1, 1, 1);
        public static Color red => new Color(1, 0, 0);
        public static Color blue => new Color(0, 0, 1);
        public static Color cyan => new Color(0, 1, 1);

        /// <summary>Linear blend; t is clamped to 0..1.</summary>
        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp(t, 0f, 1f);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public override string ToString() => "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Abs(float f) => Math.Abs(f);
        public static int Abs(int i) => Math.Abs(i);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        /// <summary>Halves round to even, as in Unity: 2.5 gives 2 and 3.5 gives 4.</summary>
        public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;

        /// <summary>t is clamped to 0..1.</summary>
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0f, 1f);

        /// <summary>Where value stands between a and b, clamped to 0..1.</summary>
        public static float InverseLerp(float a, float b, float value)
        {
            if (a == b)
                return 0f;
            return Clamp((value - a) / (b - a), 0f, 1f);
        }

        /// <summary>
        /// The table comes from a fixed-seed shuffle, so the noise repeats from run to run but is
        /// not the pattern Unity's own PerlinNoise returns for the same point.
        /// </summary>
        private static readonly int[] permutation = MakePermutation();

        private static int[] MakePermutation()
        {
            int[] p = new int[512];
            int[] shuffled = new int[256];
            for (int i = 0; i < 256; i++)
                shuffled[i] = i;
            System.Random random = new System.Random(1);
            for (int i = 255; i > 0; i--)
            {
                int j = random.Next(i + 1);
                (shuffled[i], shuffled[j]) = (shuffled[j], shuffled[i]);
            }
            for (int i = 0; i < 512; i++)
                p[i] = shuffled[i & 255];
            return p;
        }

        /// <summary>
        /// Two-dimensional gradient noise, about 0..1, the same for the same point, smooth between
        /// whole coordinates and 0.5 on them.
        /// </summary>
        public static float PerlinNoise(float x, float y)
        {
            double fx = Math.Floor((double)x), fy = Math.Floor((double)y);
            int xi = (int)((long)fx & 255), yi = (int)((long)fy & 255);
            double dx = x - fx, dy = y - fy;
            double u = Fade(dx), v = Fade(dy);
            int aa = permutation[permutation[xi] + yi], ab = permutation[permutation[xi] + yi + 1];
            int ba = permutation[permutation[xi + 1] + yi], bb = permutation[permutation[xi + 1] + yi + 1];
            double x1 = Lerp(Gradient(aa, dx, dy), Gradient(ba, dx - 1, dy), u);
            double x2 = Lerp(Gradient(ab, dx, dy - 1), Gradient(bb, dx - 1, dy - 1), u);
            double noise = Lerp(x1, x2, v);
            // The result is clamped to 0..1 in this stub, whereas Unity's PerlinNoise can return
            // values slightly below 0 or above 1.
            return (float)Math.Clamp((noise + 1) / 2, 0, 1);
        }

        private static double Fade(double t) => t * t * t * (t * (t * 6 - 15) + 10);

        private static double Lerp(double a, double b, double t) => a + (b - a) * t;

        private static double Gradient(int hash, double x, double y)
        {
            switch (hash & 7)
            {
                case 0: return x + y;
                case 1: return -x + y;
                case 2: return x - y;
                case 3: return -x - y;
                case 4: return x;
                case 5: return -x;
                case 6: return y;
                default: return -y;
            }
        }
    }
}
