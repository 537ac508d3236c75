// Stand-in for the Unity host (not Unity itself): the world of objects, the frame loop that sends
// the scripts their messages, time, coroutines and PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object obj, float due)>();
        private static readonly List<(Component owner, IEnumerator routine, float due)> coroutines = new List<(Component owner, IEnumerator routine, float due)>();
        private static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static IEnumerable<GameObject> Active() {
            return objects.Where(o => o.activeSelf).ToList();
        }

        /// <summary>
        /// One frame of 0.02 s: Awake and Start where not yet run, FixedUpdate, the physics step,
        /// Update, coroutines, then the destroys that are due.
        /// </summary>
        public static void Step() {
            // Awake waits for the next Step here, while Unity calls it as soon as AddComponent or
            // Instantiate creates the component on an active object.
            foreach (Component c in Scripts().Where(c => !c.awoken).ToList()) {
                c.awoken = true;
                Send(c, "Awake");
            }
            foreach (Component c in Scripts().Where(c => !c.started).ToList()) {
                c.started = true;
                if (Send(c, "Start") is IEnumerator routine) {
                    coroutines.Add((c, routine, 0f));
                    Resume(coroutines.Count - 1);
                }
            }
            SendAll("FixedUpdate");
            MoveBodies();
            SendAll("Update");
            for (int i = coroutines.Count - 1; i >= 0; i--) {
                // A coroutine only pauses while its object is inactive and goes on once the object
                // is active again. Unity stops an object's coroutines when it is deactivated.
                if (coroutines[i].owner.gameObject.activeSelf && coroutines[i].due <= Time.time) {
                    Resume(i);
                }
            }
            Time.time += Time.deltaTime;
            foreach ((Object obj, float due) in destroys.Where(d => d.due <= Time.time + 1e-4f).ToList()) {
                destroys.Remove((obj, due));
                Remove(obj);
            }
        }

        /// <summary>
        /// Destroys every object that DontDestroyOnLoad did not keep.
        /// </summary>
        public static void LoadScene() {
            foreach (GameObject o in objects.Where(o => !o.kept).ToList()) {
                Remove(o);
            }
        }

        /// <summary>
        /// Destroys everything and sets time back to 0, for tests.
        /// </summary>
        public static void Reset() {
            objects.Clear();
            destroys.Clear();
            coroutines.Clear();
            touching.Clear();
            Time.time = 0f;
            UnityEngine.Advertisements.Advertisement.showingUntil = 0f;
            UnityEngine.Advertisements.Advertisement.adsShown = 0;
            admob.Admob.instance = null;
        }

        private static void Remove(Object obj) {
            objects.Remove((GameObject)obj);
            coroutines.RemoveAll(c => !objects.Contains(c.owner.gameObject));
        }

        private static void Resume(int index) {
            (Component owner, IEnumerator routine, float due) = coroutines[index];
            if (!routine.MoveNext()) {
                coroutines.RemoveAt(index);
            } else if (routine.Current is WaitForSeconds wait) {
                coroutines[index] = (owner, routine, Time.time + wait.seconds);
            }
        }

        private static void MoveBodies() {
            foreach (GameObject o in Active()) {
                Rigidbody body = o.GetComponent<Rigidbody>();
                if (body != null) {
                    o.transform.position = o.transform.position + body.velocity * Time.deltaTime;
                }
                NavMeshAgent agent = o.GetComponent<NavMeshAgent>();
                if (agent != null && agent.enabled && agent.destination.HasValue) {
                    Vector3 way = agent.destination.Value - o.transform.position;
                    float step = Math.Min(agent.speed * Time.deltaTime, way.magnitude);
                    o.transform.position = o.transform.position + way.normalized * step;
                }
            }
            List<Collider> colliders = Active().SelectMany(o => o.components).OfType<Collider>().ToList();
            for (int i = 0; i < colliders.Count; i++) {
                for (int j = i + 1; j < colliders.Count; j++) {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if (a.gameObject == b.gameObject || !Physics.Meet(a, b)) {
                        touching.Remove((a, b));
                    } else if (touching.Add((a, b))) {
                        // Trigger and collision messages need no Rigidbody here. In Unity they are
                        // sent only when at least one of the two objects has one.
                        if (a.isTrigger || b.isTrigger) {
                            SendTo(a.gameObject, "OnTriggerEnter", b);
                            SendTo(b.gameObject, "OnTriggerEnter", a);
                        } else {
                            SendTo(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                            SendTo(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                        }
                    }
                }
            }
        }

        private static List<Component> Scripts() {
            return Active().SelectMany(o => o.components).Where(c => !(c is Behaviour b) || b.enabled).ToList();
        }

        private static void SendAll(string message) {
            foreach (Component c in Scripts()) {
                if (c.gameObject.activeSelf && objects.Contains(c.gameObject)) {
                    Send(c, message);
                }
            }
        }

        private static void SendTo(GameObject target, string message, object argument) {
            foreach (Component c in target.components.ToList()) {
                Send(c, message, argument);
            }
        }

        /// <summary>
        /// Calls the message by name, private or public; an exception is printed and the frame goes on.
        /// </summary>
        private static object Send(Component c, string message, params object[] arguments) {
            MethodInfo method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || method.GetParameters().Length != arguments.Length) {
                return null;
            }
            try {
                return method.Invoke(c, arguments);
            } catch (TargetInvocationException e) {
                Console.WriteLine(e.InnerException);
                return null;
            }
        }
    }

    public static class Time {
        /// <summary>
        /// Fixed at 0.02 everywhere. In Unity, deltaTime changes from frame to frame in Update and
        /// equals the fixed step only in FixedUpdate.
        /// </summary>
        public const float deltaTime = 0.02f;
        public static float time { get; internal set; }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Kept in PlayerPrefs.txt in the working directory, one key and value a line, so that they last
    /// from one run to the next. A missing key reads as 0 or "".
    /// </summary>
    public static class PlayerPrefs {
        private const string File = "PlayerPrefs.txt";
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values() {
            if (values == null) {
                values = System.IO.File.Exists(File)
                    ? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
            }
            return values;
        }

        private static void Save() {
            System.IO.File.WriteAllLines(File, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key) {
            return Values().TryGetValue(key, out string value) ? int.Parse(value) : 0;
        }

        public static void SetInt(string key, int value) {
            SetString(key, value.ToString());
        }

        public static string GetString(string key) {
            return Values().TryGetValue(key, out string value) ? value : string.Empty;
        }

        public static void SetString(string key, string value) {
            Values()[key] = value;
            // Every set writes the file at once, while Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            Save();
        }

        public static void DeleteAll() {
            Values().Clear();
            Save();
        }
    }
}
