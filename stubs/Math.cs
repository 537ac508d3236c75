// Stand-in for Unity's maths types (not Unity itself): vectors, rotations, Mathf and Random, with
// only the members that the game's scripts, the example and the tests call.
namespace UnityEngine {
    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public float magnitude {
            get { return (float)System.Math.Sqrt(x * x + y * y + z * z); }
        }

        public Vector3 normalized {
            get { return magnitude > 1e-5f ? this * (1f / magnitude) : zero; }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d) {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    /// <summary>
    /// A unit quaternion. Euler angles are applied as Unity does: z, then x, then y.
    /// </summary>
    public struct Quaternion {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w) {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity {
            get { return new Quaternion(0f, 0f, 0f, 1f); }
        }

        public static Quaternion Euler(Vector3 euler) {
            return Axis(0f, 1f, 0f, euler.y) * Axis(1f, 0f, 0f, euler.x) * Axis(0f, 0f, 1f, euler.z);
        }

        private static Quaternion Axis(float ax, float ay, float az, float degrees) {
            float half = degrees * Mathf.Deg2Rad / 2f;
            float s = Mathf.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, Mathf.Cos(half));
        }

        public Vector3 eulerAngles {
            get {
                float sinX = Mathf.Clamp(-2f * (y * z - w * x), -1f, 1f);
                float ex = (float)System.Math.Asin(sinX);
                float ey = Mathf.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
                float ez = Mathf.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
                return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
            }
        }

        private static float Degrees(float radians) {
            float degrees = radians * Mathf.Rad2Deg % 360f;
            return degrees < 0f ? degrees + 360f : degrees;
        }

        /// <summary>
        /// Turns from toward to by at most maxDegreesDelta.
        /// </summary>
        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta) {
            float dot = from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w;
            if (dot < 0f) {
                to = new Quaternion(-to.x, -to.y, -to.z, -to.w);
                dot = -dot;
            }
            float angle = 2f * (float)System.Math.Acos(Mathf.Clamp(dot, -1f, 1f));
            if (angle * Mathf.Rad2Deg <= maxDegreesDelta || angle < 1e-6f) {
                return to;
            }
            float t = maxDegreesDelta * Mathf.Deg2Rad / angle;
            float a = Mathf.Sin((1f - t) * angle / 2f) / Mathf.Sin(angle / 2f);
            float b = Mathf.Sin(t * angle / 2f) / Mathf.Sin(angle / 2f);
            return new Quaternion(a * from.x + b * to.x, a * from.y + b * to.y, a * from.z + b * to.z, a * from.w + b * to.w);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v) {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0f) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public static class Mathf {
        public const float Deg2Rad = (float)(System.Math.PI / 180.0);
        public const float Rad2Deg = (float)(180.0 / System.Math.PI);

        public static float Sin(float f) {
            return (float)System.Math.Sin(f);
        }

        public static float Cos(float f) {
            return (float)System.Math.Cos(f);
        }

        public static float Atan2(float y, float x) {
            return (float)System.Math.Atan2(y, x);
        }

        public static float Abs(float f) {
            return System.Math.Abs(f);
        }

        /// <summary>
        /// 1 for zero and positive values, -1 for negative ones.
        /// </summary>
        public static float Sign(float f) {
            return f >= 0f ? 1f : -1f;
        }

        public static float Clamp(float value, float min, float max) {
            return value < min ? min : value > max ? max : value;
        }
    }

    public static class Random {
        private static System.Random generator = new System.Random();

        /// <summary>
        /// The same seed gives a different sequence here than in Unity, whose generator is not
        /// System.Random.
        /// </summary>
        public static void InitState(int seed) {
            generator = new System.Random(seed);
        }

        /// <summary>
        /// A float in [0, 1], both ends included.
        /// </summary>
        public static float value {
            get { return (float)(generator.Next(0, 16777217) / 16777216.0); }
        }

        public static float Range(float min, float max) {
            return min + (max - min) * value;
        }

        /// <summary>
        /// An int from min up to, not including, max.
        /// </summary>
        public static int Range(int min, int max) {
            return max > min ? generator.Next(min, max) : min;
        }
    }
}
