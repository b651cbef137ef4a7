// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members that the game's scripts call, doing their work plainly; it draws nothing and plays no sound.
// Host is the stand-in's own, not Unity's: with it a program does Unity's part (frames, resets, prefabs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return this == o as Object; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Unity defers destruction to the end of the frame. Here the object, its children and its
        /// components are marked destroyed at once, and OnDestroy goes only to components that had
        /// woken.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go == null)
            {
                // A destroyed component is only flagged and stays in its object's list, where
                // Unity would remove it; it still compares equal to null.
                if (obj is not null) obj.destroyed = true;
                return;
            }
            foreach (Transform child in go.transform.children.ToArray())
                Destroy(child.gameObject);
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.awake).ToArray())
                b.Send("OnDestroy");
            foreach (Component c in go.components)
                c.destroyed = true;
            go.destroyed = go.transform.destroyed = true;
            go.transform.parent = null;
            GameObject.all.Remove(go);
        }

        // A registered prefab is built afresh; a placeholder gives a new blank object.
        public static Object Instantiate(Object original)
        {
            GameObject prefab = (GameObject)original;
            // Unity clones the original with its field values and active state. This instead runs
            // the registered builder again, or makes an empty object with the original's name, and
            // always activates the result.
            GameObject copy = prefab.builder != null ? prefab.builder() : new GameObject(prefab.name);
            copy.SetActive(true);
            return copy;
        }

        /// <summary>
        /// Empty here; in Unity the object would survive scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal Func<GameObject> builder;
        public readonly Transform transform = new Transform();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) : this(name, null) { all.Add(this); }

        // An asset (prefab or placeholder): not in the scene.
        internal GameObject(string name, Func<GameObject> builder)
        {
            this.name = name;
            this.builder = builder;
            transform.gameObject = this;
        }

        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake();
        }

        internal void Wake()
        {
            if (destroyed || !activeInHierarchy)
                return;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                if (!b.awake && !destroyed)
                {
                    b.awake = true;
                    b.Send("Awake");
                }
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Wake();
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Wake();
            return component;
        }

        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                b.Send(methodName);
        }

        public static GameObject Find(string name) { return all.FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
        /// <summary>
        /// Any tag string is accepted here, while Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return all.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        // Messages are found by name, public or private, as Unity finds them.
        internal void Send(string method)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null)
                m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        public void StartCoroutine(IEnumerator routine) { Host.Resume(new Host.Pending { owner = this, routine = routine }); }
        public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Pending { owner = this, method = methodName, at = Time.time + time }); }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform is not null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value is not null)
                    value.children.Add(this);
                gameObject.Wake();
            }
        }

        public Transform root { get { return parentTransform is null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            // Parent rotation and scale are ignored here, unlike Unity, which maps the local
            // position through the full parent transform.
            get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
        }

        public Quaternion rotation
        {
            get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public void Translate(Vector3 translation) { position += rotation * translation; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        internal static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        // Unity's order: z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z) { return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z); }

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            float half = degrees * MathF.PI / 360f, s = MathF.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(half));
        }

        public Vector3 eulerAngles
        {
            get
            {
                return new Vector3(Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1f, 1f))),
                    Degrees(MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
                    Degrees(MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
            }
        }

        static float Degrees(float radians)
        {
            float d = radians * 180f / MathF.PI;
            return d < 0 ? d + 360 : d;
        }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z), t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public static class Mathf
    {
        public static float MoveTowardsAngle(float current, float target, float maxDelta)
        {
            float delta = ((target - current) % 360 + 540) % 360 - 180;
            return current + (Math.Abs(delta) <= maxDelta ? delta : Math.Sign(delta) * maxDelta);
        }
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime, time, unscaledTime;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static int Range(int min, int max) { return generator.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        public static string openedURL;

        // No browser here: the URL is printed and kept.
        public static void OpenURL(string url)
        {
            openedURL = url;
            Debug.Log("Open URL: " + url);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the process, while Unity writes them to persistent
        /// storage.
        /// </summary>
        static Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) ? (string)v : defaultValue; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Resources
    {
        // The prefab registered under the path, else a blank placeholder for the missing art.
        public static Object Load(string path)
        {
            // Unity returns null for a path with no asset. This gives a blank object instead,
            // named after the last path segment and kept out of the scene list.
            return Host.prefabs.TryGetValue(path, out GameObject prefab) ? prefab : new GameObject(path.Substring(path.LastIndexOf('/') + 1), null);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public List<AudioClip> playedOneShots = new List<AudioClip>();
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { playedOneShots.Add(clip); }
    }

    public class Animator : Behaviour
    {
        public string state;
        public Dictionary<string, float> floats = new Dictionary<string, float>();
        public void Play(string stateName) { state = stateName; }
        public void SetFloat(string name, float value) { floats[name] = value; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f;
    }

    /// <summary>
    /// Not Unity's API: does Unity's part. Step runs one frame: Start where due, Update, coroutines,
    /// invokes, tweens, LateUpdate.
    /// </summary>
    public static class Host
    {
        internal class Pending { public MonoBehaviour owner; public IEnumerator routine; public string method; public float at; }
        internal static List<Pending> routines = new List<Pending>(), invokes = new List<Pending>();
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static void Register(string path, Func<GameObject> builder)
        {
            prefabs[path] = new GameObject(path.Substring(path.LastIndexOf('/') + 1), builder);
        }

        internal static void Resume(Pending coroutine)
        {
            if (!coroutine.routine.MoveNext())
                return;
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.at = Time.time + (wait == null ? 0 : wait.seconds);
            routines.Add(coroutine);
        }

        static MonoBehaviour[] Live()
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awake && b.enabled).ToArray();
        }

        // Runs what is due; what belongs to a destroyed object is dropped.
        static void RunDue(List<Pending> list, Action<Pending> run)
        {
            foreach (Pending p in list.ToArray())
                if (p.owner == null || Time.time >= p.at)
                {
                    list.Remove(p);
                    if (p.owner != null)
                        run(p);
                }
        }

        public static void Step(float seconds)
        {
            Time.unscaledTime += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Live())
                if (!b.started && b != null)
                {
                    b.started = true;
                    b.Send("Start");
                }
            foreach (MonoBehaviour b in Live())
                if (b != null)
                    b.Send("Update");
            RunDue(routines, Resume);
            RunDue(invokes, p => p.owner.Send(p.method));
            iTween.Step();
            foreach (MonoBehaviour b in Live())
                if (b != null)
                    b.Send("LateUpdate");
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 30); i++)
                Step(1f / 30);
        }

        public static void Reset()
        {
            foreach (GameObject g in GameObject.all.ToArray())
                Object.Destroy(g);
            routines.Clear();
            invokes.Clear();
            iTween.Stop();
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text; }
    public class Slider : MonoBehaviour { public float value; }
    public class Image : MonoBehaviour { public float fillAmount = 1; }
}

namespace UnityEngine.SceneManagement
{
    // Only so that the scripts' using directive compiles; no scenes are loaded.
    public static class SceneManager { }
}
