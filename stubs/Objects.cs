// Stand-in for the Unity engine (UnityEngine): objects, components, the transform hierarchy,
// behaviours with their messages, coroutines and Invoke, Instantiate and Destroy, scenes, and the
// plain components that keep what they are told (Animator, Animation, AudioSource, Camera, ...).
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

        static bool Alive(Object o) => (object)o != null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject can be cloned here, and passing a component throws an invalid cast.
        /// Unity instead copies that component's whole GameObject and returns the matching
        /// component of the copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object =>
            (T)(Object)PlayerLoop.Clone((GameObject)(Object)original, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)(Object)PlayerLoop.Clone((GameObject)(Object)original, (position, rotation));

        /// <summary>Removes the object at the end of the frame, or t seconds later.</summary>
        public static void Destroy(Object obj, float t = 0) => PlayerLoop.Destroy((GameObject)obj, t);

        public static T FindObjectOfType<T>(bool includeInactive = false) where T : Object =>
            FindObjectsOfType<T>(includeInactive).FirstOrDefault();

        /// <summary>In hierarchy order.</summary>
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object =>
            GameObject.InScene(includeInactive).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        /// <summary>A prefab is kept aside by its scene: never updated, never found.</summary>
        public bool isPrefab;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => !destroyed && !transform.root.gameObject.isPrefab;

        /// <summary>The scene's objects in hierarchy order.</summary>
        internal static IEnumerable<GameObject> InScene(bool includeInactive = false) =>
            all.Where(g => g.transform.parent == null && g.inScene).SelectMany(g => g.transform.Tree())
                .Select(t => t.gameObject).Where(g => includeInactive || g.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) PlayerLoop.Activate(this, value);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            PlayerLoop.Serialize(c);
            components.Add(c);
            if (inScene && activeInHierarchy) PlayerLoop.Wake(c);
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        /// <summary>
        /// Components on inactive children are returned here too. Unity's overload without
        /// arguments returns only components found on active GameObjects.
        /// </summary>
        public T GetComponentInChildren<T>() =>
            transform.Tree().SelectMany(t => t.gameObject.components).OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => InScene().FirstOrDefault(g => g.name == name);
        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => InScene().FirstOrDefault(g => g.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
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

    /// <summary>
    /// No scale is kept, so a child's world position and rotation come only from its parent's
    /// position and rotation. In Unity, a parent's scale also moves its children.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent => parentTransform;
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        internal IEnumerable<Transform> Tree() => new[] { this }.Concat(children.ToList().SelectMany(c => c.Tree()));

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (!worldPositionStays) return;
            position = worldPosition;
            rotation = worldRotation;
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && gameObject.inScene && gameObject.activeInHierarchy)
                    PlayerLoop.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled => isEnabled && gameObject.inScene && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Nothing is returned here, unlike Unity, which returns a Coroutine that StopCoroutine can
        /// take.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);
        public void StopAllCoroutines() => PlayerLoop.StopCoroutines(this);
        public void Invoke(string methodName, float time) => PlayerLoop.Invoke(this, methodName, time);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Only the values and the last trigger are recorded and nothing animates, unlike Unity's
    /// Animator, which plays its controller's states.
    /// </summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public string lastTrigger;
        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetTrigger(string name) => lastTrigger = name;
    }

    public class Animation : Behaviour
    {
        public string lastPlayed;
        public void Play(string animation) => lastPlayed = animation;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public AudioClip lastPlayed;
        /// <summary>
        /// Only the clip is recorded: no sound plays, and mute is not consulted.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => lastPlayed = clip;
    }

    public class Camera : Behaviour { }

    public class Sprite : Object { }

    public class Texture2D : Object
    {
        /// <summary>
        /// The body is empty here, whereas Unity uploads the texture's pixel changes to the
        /// graphics card.
        /// </summary>
        public void Apply() { }
    }

    public class GUITexture : Behaviour
    {
        public Texture2D texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    /// <summary>
    /// Progress stays 0 until the whole scene loads in one step at the end of the frame, then
    /// becomes 1. Unlike Unity, there is no isDone.
    /// </summary>
    public class AsyncOperation
    {
        public float progress { get; internal set; }
    }

    /// <summary>
    /// The engine's side of a frame: messages, coroutines, Invoke, physics, Destroy and scene
    /// loading. The start drives it with Frame and registers the scenes it builds.
    /// </summary>
    public static class PlayerLoop
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wake;
            public int frame;
            public bool stopped;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(GameObject target, double at)> destroys = new List<(GameObject, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static (string name, AsyncOperation operation)? pendingScene;
        internal static string activeScene;
        static bool loading;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Loads a scene at once: the old objects go, the new scene is built, then woken.</summary>
        public static void LoadScene(string name)
        {
            foreach (var g in GameObject.all.ToList()) Kill(g);
            GameObject.all.Clear();
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            Physics.Reset();
            activeScene = name;
            loading = true;
            scenes[name]();
            loading = false;
            foreach (var g in GameObject.InScene().ToList())
                foreach (var b in g.components.OfType<Behaviour>().ToList())
                    if (g.activeInHierarchy) Wake(b);
        }

        /// <summary>One frame of dt seconds: Start, Update, Invoke, coroutines, physics, Destroy.</summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.now += Time.deltaTime;
            Time.frameCount++;
            var behaviours = GameObject.InScene().SelectMany(g => g.components.OfType<Behaviour>()).ToList();
            foreach (var b in behaviours)
                if (b.isActiveAndEnabled && b.awoken && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            // Only Start and Update are sent, with no FixedUpdate or LateUpdate. Physics runs once
            // per frame with the whole frame time, not in fixed steps as in Unity.
            foreach (var b in behaviours)
                if (b.isActiveAndEnabled && b.started) Send(b, "Update");
            foreach (var call in invokes.Where(i => i.at <= Time.now + 1e-6).ToList())
            {
                invokes.Remove(call);
                if (call.owner) Send(call.owner, call.method);
            }
            // Coroutines of an inactive GameObject keep running here, unlike Unity, which stops
            // them when the object is deactivated.
            foreach (var r in routines.ToList())
                if (!r.stopped && r.frame < Time.frameCount && r.wake <= Time.now + 1e-6) Step(r);
            Physics.Simulate(Time.deltaTime);
            foreach (var d in destroys.Where(d => d.at <= Time.now + 1e-6).ToList())
            {
                destroys.Remove(d);
                Kill(d.target);
            }
            Input.EndFrame();
            if (pendingScene is var (name, operation))
            {
                pendingScene = null;
                LoadScene(name);
                operation.progress = 1;
            }
        }

        internal static void Send(Component target, string message, params object[] args)
        {
            var key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var t = target.GetType(); method == null && t != typeof(Component); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                messages[key] = method;
            }
            try
            {
                // A message method that returns IEnumerator, such as a coroutine Start, is called
                // but its body never runs. Unity starts such a method as a coroutine.
                method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown by a message escapes Frame and stops the rest of the frame,
                // unlike Unity, which logs it and goes on.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void Wake(Component c)
        {
            if (loading || !(c is Behaviour b)) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void Activate(GameObject root, bool active)
        {
            if (loading || !root.inScene) return;
            foreach (var t in root.transform.Tree().Where(t => t.gameObject.activeSelf).ToList())
                foreach (var b in t.gameObject.components.OfType<Behaviour>().ToList())
                    if (active) Wake(b);
                    else if (b.awoken && b.enabled) Send(b, "OnDisable");
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.owner || !r.body.MoveNext() || r.stopped)
            {
                routines.Remove(r);
                return;
            }
            r.frame = Time.frameCount;
            // Any yielded value other than WaitForSeconds resumes next frame, so yielding another
            // coroutine does not wait for it to finish as in Unity.
            r.wake = r.body.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var r in routines.Where(r => r.owner == owner).ToList())
            {
                r.stopped = true;
                routines.Remove(r);
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time) => invokes.Add((owner, method, Time.now + time));

        internal static void Destroy(GameObject target, float t) => destroys.Add((target, Time.now + t));

        /// <summary>
        /// No OnDisable or OnDestroy is sent to the destroyed components, unlike Unity.
        /// </summary>
        static void Kill(GameObject target)
        {
            foreach (var t in target.transform.Tree().ToList())
            {
                t.gameObject.destroyed = true;
                GameObject.all.Remove(t.gameObject);
                foreach (var c in t.gameObject.components) c.destroyed = true;
            }
            target.transform.SetParent(null, false);
        }

        /// <summary>Makes serialized lists, arrays, events and [Serializable] classes non-null, as Unity's serializer does.</summary>
        internal static void Serialize(Component c)
        {
            foreach (var f in Fields(c.GetType()).Where(Serialized))
            {
                var type = f.FieldType;
                if (f.GetValue(c) != null || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) continue;
                if (type.IsArray) f.SetValue(c, Array.CreateInstance(type.GetElementType(), 0));
                else if (type.IsClass && (type.IsDefined(typeof(SerializableAttribute), false) || type.IsGenericType || typeof(Events.UnityEventBase).IsAssignableFrom(type)))
                    f.SetValue(c, Activator.CreateInstance(type));
            }
        }

        static bool Serialized(FieldInfo f) =>
            (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute));

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        /// <summary>
        /// A deep copy of the object and its children. References to objects inside the copied tree
        /// point at the copies; references outside stay.
        /// </summary>
        internal static GameObject Clone(GameObject original, (Vector3 position, Quaternion rotation)? place)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(original.transform, null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                foreach (var f in Fields(pair.Key.GetType()).Where(Serialized))
                    f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
            if (place is var (position, rotation))
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            if (copy.activeInHierarchy) Activate(copy, true);
            return copy;
        }

        static GameObject CopyTree(Transform source, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(parent == null ? source.name + "(Clone)" : source.name) { tag = source.tag };
            g.SetActive(source.gameObject.activeSelf);
            g.transform.SetParent(parent, false);
            g.transform.localPosition = source.localPosition;
            g.transform.localRotation = source.localRotation;
            map[source.gameObject] = g;
            map[source] = g.transform;
            foreach (var c in source.gameObject.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = g;
                if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.children) CopyTree(child, g.transform, map);
            return g;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: return value;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map), i);
                    return array;
                // A copied UnityEvent starts empty, so listeners set in the inspector are lost.
                // Unity's Instantiate copies them.
                case Events.UnityEventBase _: return Activator.CreateInstance(value.GetType());
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(CopyValue(item, map));
                    return copy;
            }
            var type = value.GetType();
            if (!type.IsClass || !type.IsDefined(typeof(SerializableAttribute), false) || type.Namespace?.StartsWith("System") == true) return value;
            var clone = Activator.CreateInstance(type);
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(Serialized))
                f.SetValue(clone, CopyValue(f.GetValue(value), map));
            return clone;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = PlayerLoop.activeScene };

        /// <summary>The scene is loaded at the end of this frame.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            PlayerLoop.pendingScene = (sceneName, operation);
            return operation;
        }
    }
}
