// Stand-in for Unity's object model (not Unity itself): objects, components and transforms, with
// only the members that the game's scripts, the example and the tests call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        private static int nextId;
        private readonly int id = ++nextId;
        public string name;

        public int GetInstanceID() {
            return id;
        }

        /// <summary>
        /// Clones the original's GameObject with copies of all its components and returns the clone's
        /// GameObject, or its component of the original's type. Clones start active.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            // The clone starts active even when the source is inactive, as prefabs kept disabled
            // are. Unity gives an inactive original an inactive clone.
            GameObject clone = new GameObject(source.name + "(Clone)");
            clone.tag = source.tag;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components.Where(c => !(c is Transform))) {
                Component copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                copy.awoken = false;
                copy.started = false;
                clone.components.Add(copy);
            }
            if (original is GameObject) {
                return clone;
            }
            return clone.components.First(c => c.GetType() == original.GetType());
        }

        public static void Destroy(Object obj) {
            Destroy(obj, 0f);
        }

        /// <summary>
        /// The object leaves the world at the end of the frame in which the delay has passed.
        /// </summary>
        public static void Destroy(Object obj, float t) {
            Engine.destroys.Add((obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object {
            return Engine.Active().SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) {
            // Only sets the flag. Unity also sends OnEnable or OnDisable to the object's
            // behaviours.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject FindGameObjectWithTag(string tag) {
            // Any tag string is accepted, and one that matches nothing gives null, unlike Unity,
            // which throws for a tag that is not defined.
            return Engine.Active().FirstOrDefault(o => o.tag == tag);
        }
    }

    public class Component : Object {
        internal bool awoken;
        internal bool started;
        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
    }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 eulerAngles {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }
    }
}
