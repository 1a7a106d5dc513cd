// Stand-in for the Unity engine, the host program of the scripts in src/: it is not rebuilt. It holds
// only the members that the scripts call, plain and in memory, and UnityHost, through which the host's
// part (the example and the tests) runs the frames and empties the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        public static void Destroy(Object obj) => UnityHost.Destroy(obj);

        public static void DontDestroyOnLoad(Object target) =>
            (target as GameObject ?? ((Component)target).gameObject).keptOnLoad = true;

        public static T Instantiate<T>(T original, Transform parent) where T : Object => UnityHost.Instantiate(original, parent);

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true, keptOnLoad, destroying;

        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            UnityHost.objects.Add(this);
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            // A UI component turns the object's Transform into a RectTransform, as in the editor.
            if (typeof(T) == typeof(RectTransform) || typeof(T).Namespace == "UnityEngine.UI")
            {
                UseRectTransform();
                if (typeof(T) == typeof(RectTransform)) return (T)(Component)transform;
            }
            var component = Attach((T)Activator.CreateInstance(typeof(T), true));
            UnityHost.Awaken(this);
            return component;
        }

        void UseRectTransform()
        {
            if (transform is RectTransform) return;
            var rect = new RectTransform { localPosition = transform.localPosition, localEulerAngles = transform.localEulerAngles };
            components[components.IndexOf(transform)] = rect;
            rect.gameObject = this;
            rect.parentTransform = transform.parentTransform;
            rect.children.AddRange(transform.children);
            rect.children.ForEach(c => c.parentTransform = rect);
            if (rect.parentTransform != null)
                rect.parentTransform.children[rect.parentTransform.children.IndexOf(transform)] = rect;
            transform = rect;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            return components.OfType<T>().Concat(transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()))
                .FirstOrDefault(c => c != null);
        }

        public void SetActive(bool value)
        {
            activeSelfValue = value;
            // Activation here runs only Awake, and deactivation only stops coroutines; Unity also
            // calls OnEnable and OnDisable, which this stub never calls.
            if (value) UnityHost.Awaken(this);
            else UnityHost.StopInactiveCoroutines();
        }

        /// <summary>Calls the method on each script of an active object; the host delivers OnMouseDown and the 2D triggers so.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
            {
                var method = UnityHost.Find(script, methodName);
                // A script without the method is passed over silently; Unity's SendMessage, with
                // its default RequireReceiver option, logs an error when no script on the object
                // has the method.
                if (method != null) UnityHost.Call(script, method, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain flag in this stub; setting enabled in Unity also calls OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            var method = UnityHost.Find(this, methodName);
            if (method == null) Debug.LogError($"Invoke: {GetType().Name} has no method {methodName} to call.");
            else UnityHost.Schedule(this, time, () => UnityHost.Call(this, method, null), methodName);
        }

        public void CancelInvoke(string methodName) => UnityHost.Cancel(this, methodName);

        /// <summary>
        /// Nothing is returned, and a routine starts even on an inactive object; Unity returns a
        /// Coroutine and refuses to start one on an inactive object, logging an error.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => UnityHost.Resume(this, routine);
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Transform parent => parentTransform;

        /// <summary>Positions add up along the parents; there is no rotation or scale.</summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 TransformPoint(float x, float y, float z) => position + new Vector3(x, y, z);

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
            UnityHost.Awaken(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    /// <summary>
    /// The host's side of the engine: it runs the frames (Awake, Start, Update, Invoke, coroutines,
    /// end-of-frame Destroy) and empties the scene; the example and the tests call it where Unity would.
    /// </summary>
    public static class UnityHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Timer> timers = new List<Timer>();
        internal static int frameCount;
        public static double time { get; private set; }

        class Timer
        {
            public MonoBehaviour owner;
            public double due;
            public int frame;
            public Action run;
            public string method;
            public IEnumerator routine;
        }

        /// <summary>One frame of the given length: Start where due, Update, then the timers that came due, then Destroy.</summary>
        public static void Frame(float step)
        {
            frameCount++;
            time += step;
            Time.deltaTime = step;
            foreach (var script in Scripts())
                if (Runs(script) && !script.started) { script.started = true; Call(script, "Start"); }
            foreach (var script in Scripts())
                if (Runs(script) && script.started) Call(script, "Update");
            Timer next;
            while ((next = timers.Where(t => t.due <= time + 1e-6 && t.frame <= frameCount).OrderBy(t => t.due).FirstOrDefault()) != null)
            {
                timers.Remove(next);
                if (next.owner) next.run();
            }
            DestroyNow();
        }

        /// <summary>Frames of `step` seconds until `seconds` have passed.</summary>
        public static void Run(float seconds, float step = 0.1f)
        {
            for (var end = time + seconds - 1e-6; time < end;) Frame(step);
        }

        /// <summary>Empties the whole scene, objects kept on load too, with its timers, pointer and clock.</summary>
        public static void Clear()
        {
            objects.ForEach(o => toDestroy.Add(o));
            DestroyNow();
            timers.Clear();
            Input.Reset();
            SceneManagement.SceneManager.activeScene = "";
            time = 0;
            frameCount = 0;
        }

        static List<MonoBehaviour> Scripts() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static bool Dying(GameObject o) => o.destroying || (o.transform.parent != null && Dying(o.transform.parent.gameObject));

        static bool Runs(MonoBehaviour s) => s && s.enabled && s.gameObject.activeInHierarchy && !Dying(s.gameObject);

        internal static MethodInfo Find(MonoBehaviour script, string name) =>
            script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        static void Call(MonoBehaviour script, string name)
        {
            var method = Find(script, name);
            if (method != null) Call(script, method, null);
        }

        internal static void Call(MonoBehaviour script, MethodInfo method, object[] args)
        {
            try { method.Invoke(script, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        /// <summary>Awake, once, for each script of the object and its children that is now active in the hierarchy.</summary>
        internal static void Awaken(GameObject o)
        {
            if (!o.activeInHierarchy) return;
            foreach (var script in o.components.OfType<MonoBehaviour>().ToList())
                if (!script.awoken) { script.awoken = true; Call(script, "Awake"); }
            foreach (var child in o.transform.children.ToList()) Awaken(child.gameObject);
        }

        internal static void Schedule(MonoBehaviour owner, float delay, Action run, string method = null) =>
            timers.Add(new Timer { owner = owner, due = time + delay, frame = frameCount + 1, run = run, method = method });

        internal static void Cancel(MonoBehaviour owner, string method) => timers.RemoveAll(t => t.owner == owner && t.method == method);

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            var wait = routine.Current as WaitForSeconds;
            timers.Add(new Timer { owner = owner, due = time + (wait?.seconds ?? 0), frame = frameCount + 1, routine = routine, run = () => Resume(owner, routine) });
        }

        internal static void StopInactiveCoroutines() =>
            timers.RemoveAll(t => t.routine != null && t.owner && !t.owner.gameObject.activeInHierarchy);

        internal static void Destroy(Object obj)
        {
            if (obj is GameObject o) o.destroying = true;
            toDestroy.Add(obj);
        }

        static void DestroyNow()
        {
            foreach (var obj in toDestroy.ToList())
            {
                if (obj is GameObject o) DestroyTree(o);
                else if (obj is Component c && c.gameObject.components.Remove(c)) c.destroyed = true;
            }
            toDestroy.Clear();
        }

        static void DestroyTree(GameObject o)
        {
            if (o.destroyed) return;
            o.transform.parent?.children.Remove(o.transform);
            foreach (var child in o.transform.children.ToList()) DestroyTree(child.gameObject);
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            objects.Remove(o);
        }

        /// <summary>Copies the object with its components, their serialized fields and its children; references inside point at the copy.</summary>
        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            var copy = Copy(source, copies);
            foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (var type = pair.Key.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsDefined(typeof(NonSerializedAttribute)))
                            field.SetValue(pair.Value, CopyValue(field.GetValue(pair.Key), copies));
            copy.transform.SetParent(parent, false);
            return (T)copies[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelfValue = source.activeSelf };
            copies[source] = copy;
            foreach (var component in source.components)
            {
                if (component is Transform t)
                {
                    if (t is RectTransform r) copy.AddComponent<RectTransform>().sizeDelta = r.sizeDelta;
                    copy.transform.localPosition = t.localPosition;
                    copy.transform.localEulerAngles = t.localEulerAngles;
                    copies[t] = copy.transform;
                }
                else copies[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            }
            foreach (var child in source.transform.children)
            {
                var childCopy = Copy(child.gameObject, copies).transform;
                childCopy.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o && copies.TryGetValue(o, out var copy)) return copy;
            if (!(value is Array array)) return value;
            var copied = (Array)array.Clone();
            for (var i = 0; i < copied.Length; i++) copied.SetValue(CopyValue(copied.GetValue(i), copies), i);
            return copied;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color blue => new Color(0, 0, 1);
    }

    public static class Mathf
    {
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
        /// <summary>
        /// Only the int overload; Unity's Mathf.Abs also takes a float.
        /// </summary>
        public static int Abs(int value) => Math.Abs(value);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float value => (float)random.NextDouble();
        /// <summary>The upper bound is left out.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>Kept in memory for the run; the host empties it with DeleteAll.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    /// <summary>The host places the pointer and presses or releases a button between frames.</summary>
    public static class Input
    {
        static readonly Dictionary<string, int> pressedInFrame = new Dictionary<string, int>();
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Any button name is accepted; Unity's Input.GetButton throws an ArgumentException for a
        /// name not set up in the Input Manager.
        /// </summary>
        public static bool GetButton(string buttonName) => pressedInFrame.ContainsKey(buttonName);
        public static bool GetButtonDown(string buttonName) => pressedInFrame.TryGetValue(buttonName, out var frame) && frame == UnityHost.frameCount;
        public static void PressButton(string buttonName) => pressedInFrame[buttonName] = UnityHost.frameCount + 1;
        public static void ReleaseButton(string buttonName) => pressedInFrame.Remove(buttonName);
        internal static void Reset() { pressedInFrame.Clear(); mousePosition = Vector3.zero; }
    }

    /// <summary>Maps screen to world one to one.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// Always this one camera, which belongs to no GameObject; Unity's Camera.main is the first
        /// enabled camera tagged MainCamera, or null when there is none.
        /// </summary>
        public static Camera main { get; } = new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Collider2D : Behaviour { }
    public class PolygonCollider2D : Collider2D { }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>Hits the active box collider whose box around its object's position holds the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The direction is ignored and only box colliders count: a box is hit when it holds
            // the origin, and the first in object order wins. Unity casts along the direction,
            // hits any kind of 2D collider and returns the nearest along the ray.
            foreach (var o in UnityHost.objects.Where(o => o.activeInHierarchy && !o.destroying))
                foreach (var box in o.components.OfType<BoxCollider2D>().Where(b => b.enabled))
                {
                    var p = o.transform.position;
                    if (Math.Abs(origin.x - p.x) <= box.size.x / 2 && Math.Abs(origin.y - p.y) <= box.size.y / 2)
                        return new RaycastHit2D { collider = box };
                }
            return default;
        }
    }

    /// <summary>Keeps its parameters; Play(name) is the host's way to move it to a state, as a controller would.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        string state = "";
        /// <summary>
        /// A trigger stays set here, since no controller consumes it as a transition would in
        /// Unity.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        /// <summary>
        /// An unknown parameter gives false silently; Unity also logs a warning that the parameter
        /// does not exist.
        /// </summary>
        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && value;
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => name == state;
    }

    public class Animation : Behaviour { }

    /// <summary>A blank placeholder for the art.</summary>
    public class Sprite : Object { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    public abstract class PropertyAttribute : Attribute { }
    public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public sealed class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string activeScene = "";

        /// <summary>Destroys every root object not kept on load, with its children, at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var o in UnityHost.objects.Where(o => o.transform.parent == null && !o.keptOnLoad).ToList()) Object.Destroy(o);
            // The name changes at once and nothing of the new scene is built here, since the host
            // builds it. Unity finishes the load in the next frame, builds the scene's objects
            // itself and refuses a scene missing from the build settings.
            activeScene = sceneName;
        }

        public static Scene GetActiveScene() => new Scene { name = activeScene };
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.black;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// No clamping and no event; Unity's Slider.value keeps the value between minValue and
        /// maxValue and raises onValueChanged.
        /// </summary>
        public float value;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ToList().ForEach(call => call());
    }
}
