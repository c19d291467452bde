// Stand-in for Unity's UnityEngine, which cannot run here: objects and their scene, the frame loop
// that the host calls, and the plain values and helpers that the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        /// <summary>
        /// A component keeps a name of its own here, unlike Unity, where a component's name is its
        /// GameObject's name.
        /// </summary>
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Destruction happens at once here: the object is removed from the scene and marked
        /// destroyed. Unity instead delays destruction to the end of the current frame. Only
        /// GameObjects can be passed here.
        /// </summary>
        public static void Destroy(GameObject obj) {
            if (obj is null) return;
            obj.transform.siblings.Remove(obj.transform);
            obj.Kill();
        }

        /// <summary>
        /// The copy keeps the original's name, unlike Unity, which adds "(Clone)" to it.
        /// </summary>
        public static GameObject Instantiate(GameObject original) {
            return GameObject.Copy(original, null);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            GameObject copy = GameObject.Copy(original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object {
            return Engine.Active<T>().FirstOrDefault();
        }

        public static Object FindObjectOfType(Type type) {
            return Engine.Active<Component>().FirstOrDefault(type.IsInstanceOfType);
        }

        // a destroyed object compares equal to null, as in Unity
        public static bool operator ==(Object a, Object b) {
            return a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object obj) { return obj != null; }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public class GameObject : Object {
        internal List<Component> components = new List<Component>();
        private bool active = true;
        public int layer;

        public GameObject(string name, params Type[] components) {
            this.name = name;
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            transform.parent = null;
            foreach (Type type in components.Where(type => type != typeof(RectTransform))) AddComponent(type);
        }
        private GameObject() { }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// Only the flag changes here, unlike Unity, which also sends OnEnable or OnDisable to the
        /// object's scripts at once.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) { return Attach((Component)Activator.CreateInstance(type)); }

        private Component Attach(Component component) {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // copies the object, its components with their fields, and its children, as Unity copies a prefab
        internal static GameObject Copy(GameObject original, Transform parent) {
            GameObject copy = new GameObject { name = original.name, layer = original.layer, active = original.active };
            foreach (Component component in original.components) copy.Attach(component.Clone());
            copy.transform.parent = parent;
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }

        internal void Kill() {
            destroyed = true;
            foreach (Component component in components) component.destroyed = true;
            foreach (Transform child in transform.children) child.gameObject.Kill();
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() {
            return Engine.Below(gameObject).SelectMany(below => below.components.OfType<T>()).FirstOrDefault();
        }

        internal virtual Component Clone() { return (Component)MemberwiseClone(); }
    }

    public class Transform : Component {
        private Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        internal List<Transform> siblings { get { return parentTransform is null ? Engine.roots : parentTransform.children; } }

        public Transform parent {
            get { return parentTransform; }
            set {
                siblings.Remove(this);
                parentTransform = value;
                siblings.Add(this);
            }
        }
        public void SetParent(Transform parent) { this.parent = parent; }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        // a child's name, or a path of names joined by '/'
        public Transform Find(string path) {
            Transform found = this;
            foreach (string name in path.Split('/')) {
                found = found.children.Find(child => child.gameObject.name == name);
                if (found is null) return null;
            }
            return found;
        }

        public Vector3 position {
            get { return parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }
        public Quaternion rotation {
            get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }
        public Vector3 eulerAngles { set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }

        internal override Component Clone() {
            Transform copy = (Transform)base.Clone();
            copy.parentTransform = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public class RectTransform : Transform {
        public Vector2 sizeDelta;
        public Rect rect { get { return new Rect { width = sizeDelta.x, height = sizeDelta.y }; } }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        private bool awake;
        private bool started;
        private List<KeyValuePair<IEnumerator, float>> routines = new List<KeyValuePair<IEnumerator, float>>();

        public void StartCoroutine(IEnumerator routine) {
            if (routine.MoveNext()) {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                routines.Add(new KeyValuePair<IEnumerator, float>(routine, Engine.time + (wait == null ? 0 : wait.seconds)));
            }
        }

        // one frame: OnEnable once it is enabled, Start before the first Update, then Update and the coroutines due
        internal void Frame() {
            // Awake is never sent here, unlike Unity, which calls it before OnEnable. OnEnable is
            // also sent only once here, while Unity sends it each time the script is enabled
            // again.
            if (!awake) { awake = true; Send("OnEnable"); }
            if (!started) { started = true; Send("Start"); }
            Send("Update");
            // Coroutines advance only while the script gets frames, so disabling it pauses them
            // and they resume later. In Unity they keep running when only the script is disabled
            // and stop for good when the object is deactivated.
            foreach (KeyValuePair<IEnumerator, float> routine in routines.ToList()) {
                if (routine.Value <= Engine.time) {
                    routines.Remove(routine);
                    StartCoroutine(routine.Key);
                }
            }
        }

        private void Send(string message) {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) method.Invoke(this, null);
        }
    }

    // The scene and the player loop: the host builds the scene, then calls Frame.
    public static class Engine {
        public const float deltaTime = 0.05f;
        public static List<Transform> roots = new List<Transform>();
        public static float time;
        public static KeyCode keyDown;
        public static bool quit;

        public static void Frame() {
            time += deltaTime;
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().ToList()) {
                if (behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy) behaviour.Frame();
            }
            foreach (Rigidbody body in Active<Rigidbody>().ToList()) body.Step();
            keyDown = KeyCode.None;
        }

        // a new scene: the old one is destroyed
        public static void Clear() {
            foreach (Transform root in roots.ToList()) Object.Destroy(root.gameObject);
            time = 0;
            quit = false;
        }

        public static IEnumerable<T> Active<T>() {
            return roots.ToList().SelectMany(root => Below(root.gameObject)).SelectMany(obj => obj.components.OfType<T>());
        }

        internal static IEnumerable<GameObject> Below(GameObject obj) {
            if (!obj.activeSelf) yield break;
            yield return obj;
            foreach (Transform child in obj.transform.children.ToList()) {
                foreach (GameObject below in Below(child.gameObject)) yield return below;
            }
        }
    }

    public class Sprite : Object { }

    public class AudioSource : Behaviour {
        // no sound device here
        public void Play() { }
    }

    public class WaitForSeconds {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
    }

    public struct Quaternion {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        // z degrees around the z axis, then x around x, then y around y, as Unity turns
        public static Quaternion Euler(float x, float y, float z) { return Turn(0, 1, 0, y) * Turn(1, 0, 0, x) * Turn(0, 0, 1, z); }
        private static Quaternion Turn(float ax, float ay, float az, float degrees) {
            float half = degrees * (float)Math.PI / 360, sin = (float)Math.Sin(half);
            return new Quaternion(ax * sin, ay * sin, az * sin, (float)Math.Cos(half));
        }
        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public static Quaternion operator *(Quaternion a, Quaternion b) {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                                  a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                                  a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                                  a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
        public static Vector3 operator *(Quaternion q, Vector3 v) {
            Vector3 axis = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(axis, v) * 2;
            return v + t * q.w + Vector3.Cross(axis, t);
        }
    }

    public struct Rect {
        public float width, height;
    }

    public struct Color {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
    }

    public static class Mathf {
        public const float Infinity = float.PositiveInfinity;
    }

    public static class Random {
        private static System.Random random = new System.Random();
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return random.Next(min, max); }
        public static Vector3 onUnitSphere {
            get {
                float z = Range(-1f, 1f), turn = Range(0f, 2 * (float)Math.PI), r = (float)Math.Sqrt(1 - z * z);
                return new Vector3(r * (float)Math.Cos(turn), r * (float)Math.Sin(turn), z);
            }
        }
    }

    public static class Debug {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
        // nothing is drawn here
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    // kept in memory for the run
    public static class PlayerPrefs {
        private static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) { return ints.GetValueOrDefault(key, defaultValue); }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public enum SystemLanguage { English, Vietnamese }

    public static class Application {
        /// <summary>
        /// Only Vietnamese is told apart here, and every other language reads as English, unlike
        /// Unity, which reports many languages.
        /// </summary>
        public static SystemLanguage systemLanguage {
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "vi" ? SystemLanguage.Vietnamese : SystemLanguage.English; }
        }
        // the host loop stops
        public static void Quit() { Engine.quit = true; }
    }

    public enum KeyCode { None, Escape }

    public static class Input {
        // the key that the host holds down for this frame
        public static bool GetKeyDown(KeyCode key) { return key == Engine.keyDown; }
    }
}
