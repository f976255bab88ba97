// Stand-in for the Unity engine's object model: objects, components, messages, coroutines and
// the frame loop, with Unity's null rules. No physics and no rendering: the host (Host below)
// runs frames and hands in contacts through SendMessage and visibility through Host.Seen.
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
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool Dead(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if ((object)b == null) return Dead(a);
            if ((object)a == null) return Dead(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            var copy = Copy(source, null, copies);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Activate(copy, true);
            return (T)copies[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            copies[source] = copy;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.Attach(parent);
            foreach (var component in source.components.Skip(1))
            {
                // MemberwiseClone copies fields as they are, so a field that points at an object
                // inside the source hierarchy still points at the original. Unity's Instantiate
                // remaps such references to the new copies.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                clone.awoken = clone.started = false;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            copies[source.transform] = copy.transform;
            foreach (var child in source.transform.children.ToList())
                Copy(child.gameObject, copy.transform, copies);
            return copy;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Host.destroys.Add((obj, Host.time + t)); }
        public static void DontDestroyOnLoad(Object target) { Host.kept.Add(target as GameObject ?? ((Component)target).gameObject); }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, prefab;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Host.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool inScene { get { return !destroyed && !transform.root.gameObject.prefab; } }

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            if (inScene && activeInHierarchy) Host.Wake(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SetActive(bool value)
        {
            if (active == value) return;
            if (!value) Host.Activate(this, false);
            active = value;
            if (value) Host.Activate(this, true);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that no object carries gives null here. Unity throws when the tag is not
            // defined in its tag list.
            return Host.Live().FirstOrDefault(g => g.tag == tag);
        }

        public void SendMessage(string methodName, object value)
        {
            // A method that no component defines is skipped silently. Unity's SendMessage, with
            // its default options, logs an error when nothing receives the message.
            if (!activeInHierarchy) return;
            foreach (var component in components.OfType<MonoBehaviour>().ToList())
                Host.Send(component, methodName, value);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (awoken && gameObject.inScene && gameObject.activeInHierarchy)
                    Host.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waiting;
        internal double until;
        internal int frame;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The coroutine starts even when the owner's object is inactive. Unity refuses to
            // start a coroutine on an inactive object and logs an error.
            var coroutine = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(coroutine);
            Host.Resume(coroutine);
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine) { Host.coroutines.RemoveAll(c => c.routine == routine); }
        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    /// <summary>The host's part: what the engine does between the scripts, driven by a test or the example.</summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static double time;
        internal static int frame;

        /// <summary>A new object kept out of the scene: it gets no messages and is not found; Instantiate gives a live copy.</summary>
        public static GameObject Prefab(string name) { return new GameObject(name) { prefab = true }; }

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.inScene && g.activeInHierarchy).ToList(); }

        static IEnumerable<Behaviour> Running() { return Live().SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.enabled).ToList(); }

        /// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, then the destroys that are due.</summary>
        public static void Frame(float deltaTime = 0.02f)
        {
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            foreach (var b in Running().Where(b => !b.started)) { b.started = true; Send(b, "Start"); }
            // There is one FixedUpdate per frame, whatever deltaTime is, and no LateUpdate is ever
            // sent. Unity steps FixedUpdate by its own fixed timestep, zero or more times a frame,
            // and calls LateUpdate after Update.
            foreach (var b in Running()) Send(b, "FixedUpdate");
            foreach (var b in Running()) Send(b, "Update");
            foreach (var c in coroutines.ToList())
                if (coroutines.Contains(c) && Ready(c)) Resume(c);
            foreach (var d in destroys.Where(d => d.at <= time + 1e-6).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
        }

        /// <summary>A camera starts or stops seeing g. As in Unity, a disabled renderer is never seen, so it gets neither message.</summary>
        public static void Seen(GameObject g, bool seen)
        {
            var renderer = g.GetComponent<MeshRenderer>();
            if (renderer != null && renderer.enabled) g.SendMessage(seen ? "OnBecameVisible" : "OnBecameInvisible", null);
        }

        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (double end = time + seconds - 1e-6; time < end;) Frame(deltaTime);
        }

        /// <summary>Drops every object, coroutine and saved pref: a clean engine for the next test.</summary>
        public static void Reset()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            objects.Clear(); kept.Clear(); coroutines.Clear(); destroys.Clear();
            time = 0; frame = 0;
            PlayerPrefs.DeleteAll();
            AudioListener.volume = 1;
            SceneManagement.SceneManager.buildIndex = 0;
        }

        internal static void LoadScene()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null && !kept.Contains(g) && !g.prefab).ToList()) DestroyNow(g);
        }

        static IEnumerable<GameObject> Tree(GameObject g)
        {
            return new[] { g }.Concat(g.transform.children.SelectMany(c => Tree(c.gameObject)));
        }

        /// <summary>Sends Awake and OnEnable, or OnDisable, to what turns active or inactive under g.</summary>
        internal static void Activate(GameObject g, bool on)
        {
            if (!g.inScene) return;
            foreach (var o in Tree(g).Where(o => o.activeInHierarchy).ToList())
                foreach (var c in o.components.ToList())
                    if (on) Wake(c);
                    else
                    {
                        if (c is Behaviour b && b.enabled) Send(b, "OnDisable");
                        coroutines.RemoveAll(r => r.owner == c);
                    }
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
            if (c is Behaviour b && b.enabled) Send(b, "OnEnable");
        }

        static void DestroyNow(Object target)
        {
            if (target.destroyed) return;
            if (target is GameObject g)
            {
                // Only OnDisable is sent to a destroyed object's scripts. Unity also sends
                // OnDestroy, which this stub never calls.
                if (g.activeInHierarchy) Activate(g, false);
                foreach (var o in Tree(g).ToList())
                {
                    o.destroyed = true;
                    o.components.ForEach(c => c.destroyed = true);
                    objects.Remove(o);
                }
                g.transform.Attach(null);
            }
            else if (target is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.enabled && c.gameObject.inScene && c.gameObject.activeInHierarchy) Send(b, "OnDisable");
                coroutines.RemoveAll(r => r.owner == c);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        static bool Ready(Coroutine c)
        {
            if (c.waiting is WaitForSeconds) return time + 1e-6 >= c.until;
            if (c.waiting is WaitUntil w) return frame > c.frame && w.predicate();
            return frame > c.frame;
        }

        internal static void Resume(Coroutine c)
        {
            if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
            c.waiting = c.routine.Current;
            c.frame = frame;
            if (c.waiting is WaitForSeconds w) c.until = time + w.seconds;
        }

        /// <summary>Calls a Unity message on a component, private ones too, as the engine does.</summary>
        internal static void Send(Component c, string methodName, object value = null)
        {
            var key = (c.GetType(), methodName);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            try
            {
                var result = method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { value });
                if (result is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                // An exception from a script propagates out and stops the rest of the frame. Unity
                // logs such an exception and goes on with the other scripts.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
