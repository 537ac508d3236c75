// Stand-in for Unity's physics and navigation (not Unity itself): bodies and agents move by their
// velocity, colliders are boxes, and there are no other dynamics.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    [System.Flags]
    public enum RigidbodyConstraints {
        FreezeRotationX = 16,
        FreezeRotationZ = 64
    }

    public class Rigidbody : Component {
        /// <summary>
        /// Only scripts change velocity: no gravity, drag or contact response acts on it, unlike
        /// Unity, whose bodies fall under gravity by default.
        /// </summary>
        public Vector3 velocity;
        /// <summary>
        /// Stored but never read here. Unity's constraints freeze the named rotation axes.
        /// </summary>
        public RigidbodyConstraints constraints;

        public Quaternion rotation {
            get { return transform.rotation; }
        }

        public void MoveRotation(Quaternion rot) {
            transform.rotation = rot;
        }
    }

    public class Collider : Component {
        public bool isTrigger;

        internal virtual Vector3 HalfExtents() {
            return Vector3.zero;
        }
    }

    public class BoxCollider : Collider {
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal override Vector3 HalfExtents() {
            Vector3 scale = transform.localScale;
            return new Vector3(size.x * scale.x / 2f, size.y * scale.y / 2f, size.z * scale.z / 2f);
        }
    }

    public class SphereCollider : Collider {
        public float radius = 0.5f;

        internal override Vector3 HalfExtents() {
            Vector3 scale = transform.localScale;
            float r = radius * System.Math.Max(scale.x, System.Math.Max(scale.y, scale.z));
            // The sphere is tested as the cube around it, so near that cube's corners it meets
            // colliders that Unity's sphere would miss.
            return new Vector3(r, r, r);
        }
    }

    public class Collision {
        public GameObject gameObject { get; internal set; }
    }

    /// <summary>
    /// Moves straight toward its destination at speed while enabled.
    /// </summary>
    public class NavMeshAgent : Behaviour {
        public float speed = 3.5f;
        internal Vector3? destination;

        public bool SetDestination(Vector3 target) {
            destination = target;
            return true;
        }
    }

    public static class Physics {
        /// <summary>
        /// The colliders of active objects that meet the box, in the order their objects were
        /// created.
        /// </summary>
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation) {
            return Engine.Active().SelectMany(o => o.components).OfType<Collider>()
                .Where(c => Meet(center, halfExtents, orientation, c.transform.position, c.HalfExtents(), c.transform.rotation))
                .ToArray();
        }

        internal static bool Meet(Collider a, Collider b) {
            return Meet(a.transform.position, a.HalfExtents(), a.transform.rotation, b.transform.position, b.HalfExtents(), b.transform.rotation);
        }

        /// <summary>
        /// Separating axis test of two oriented boxes; boxes that only touch do not meet.
        /// </summary>
        private static bool Meet(Vector3 centerA, Vector3 halfA, Quaternion rotA, Vector3 centerB, Vector3 halfB, Quaternion rotB) {
            Vector3 between = centerB - centerA;
            if (between.magnitude >= halfA.magnitude + halfB.magnitude) {
                return false;
            }
            Vector3[] axesA = Axes(rotA);
            Vector3[] axesB = Axes(rotB);
            List<Vector3> tests = new List<Vector3>(axesA.Concat(axesB));
            foreach (Vector3 a in axesA) {
                foreach (Vector3 b in axesB) {
                    Vector3 cross = new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
                    if (cross.magnitude > 1e-4f) {
                        tests.Add(cross.normalized);
                    }
                }
            }
            foreach (Vector3 axis in tests) {
                float reach = Reach(axis, axesA, halfA) + Reach(axis, axesB, halfB);
                if (System.Math.Abs(Dot(between, axis)) >= reach) {
                    return false;
                }
            }
            return true;
        }

        private static Vector3[] Axes(Quaternion rotation) {
            return new[] { rotation * new Vector3(1f, 0f, 0f), rotation * new Vector3(0f, 1f, 0f), rotation * new Vector3(0f, 0f, 1f) };
        }

        private static float Reach(Vector3 axis, Vector3[] axes, Vector3 half) {
            return System.Math.Abs(Dot(axis, axes[0])) * half.x + System.Math.Abs(Dot(axis, axes[1])) * half.y + System.Math.Abs(Dot(axis, axes[2])) * half.z;
        }

        private static float Dot(Vector3 a, Vector3 b) {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }
    }
}
