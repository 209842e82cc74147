// Stand-in for the game engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, Behaviour, MonoBehaviour). It draws nothing; it keeps the objects of the scene,
// runs their lifecycle messages and answers the finds the scripts make.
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

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object other ? this == other : (o == null && destroyed); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>
        /// Destruction happens at once here: OnDisable and OnDestroy have run and the object reads
        /// as null before Destroy returns, while Unity waits until after the current Update loop.
        /// Destroying a Transform here removes it from its object and leaves the object in place,
        /// while Unity refuses that with an error.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject go) go.DestroyObject();
            else if (o is Component c) c.gameObject.RemoveComponent(c);
            else o.destroyed = true;
        }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.keepOnLoad = true;
        }
        public static Object FindObjectOfType(Type t) { return Engine.ActiveComponents().FirstOrDefault(t.IsInstanceOfType); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.ActiveComponents().OfType<T>().ToArray(); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            components.Add(transform);
            Engine.objects.Add(this);
            Engine.hierarchyVersion++;
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            bool before = activeInHierarchy;
            active = value;
            Engine.HierarchyChanged(this, before);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t);
            c.Attach(this);
            components.Add(c);
            Engine.hierarchyVersion++;
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }
        internal void RemoveComponent(Component c)
        {
            if (!components.Remove(c)) return;
            Engine.hierarchyVersion++;
            if (c is Behaviour b && b.awoken && b.enabled && activeInHierarchy) Engine.Send(b, "OnDisable");
            if (c is Behaviour d && d.awoken) Engine.Send(d, "OnDestroy");
            c.destroyed = true;
        }
        internal void DestroyObject()
        {
            foreach (Transform child in transform.Children.ToList()) child.gameObject.DestroyObject();
            bool was = activeInHierarchy;
            foreach (var c in components.ToList())
            {
                if (c is Behaviour b && b.awoken)
                {
                    if (was && b.enabled) Engine.Send(b, "OnDisable");
                    Engine.Send(b, "OnDestroy");
                }
                c.destroyed = true;
            }
            transform.parent = null;
            destroyed = true;
            Engine.objects.Remove(this);
            Engine.hierarchyVersion++;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type t) { return components.FirstOrDefault(t.IsInstanceOfType); }

        /// <summary>
        /// A message that no behaviour on the object handles is skipped without a word here, while
        /// Unity's default SendMessage logs an error that it has no receiver.
        /// </summary>
        public void SendMessage(string method)
        {
            foreach (var c in components.ToList())
                if (c is Behaviour b) Engine.Send(b, method);
        }

        /// <summary>
        /// Any tag string is accepted here and an unknown one just finds nothing, while Unity
        /// throws for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray(); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; private set; }
        internal virtual void Attach(GameObject go) { gameObject = go; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type t) { return gameObject.GetComponent(t); }
        public void SendMessage(string method) { gameObject.SendMessage(method); }
        public AudioSource audio { get { return gameObject.audio; } }
        public Collider collider { get { return gameObject.collider; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Animation animation { get { return gameObject.animation; } }
        public Camera camera { get { return gameObject.camera; } }
        public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }
    }

    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> Children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>
        /// position is the local position here, with no parent offset, rotation or scale applied,
        /// while Unity's position is in world space.
        /// </summary>
        public Vector3 position { get { return localPosition; } set { localPosition = value; } }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent == value) return;
                bool before = gameObject.activeInHierarchy;
                _parent?.Children.Remove(this);
                _parent = value;
                _parent?.Children.Add(this);
                Engine.HierarchyChanged(gameObject, before);
            }
        }
        public IEnumerator GetEnumerator() { return Children.ToList().GetEnumerator(); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, started;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal object waitFor;
        internal float resumeAt;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { Engine.coroutines.RemoveAll(c => c.owner == this); }
        public void Invoke(string method, float delay) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = method, at = Time.time + delay }); }
        public void CancelInvoke(string method) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == method); }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    /// <summary>The player loop: lifecycle messages, frames, coroutines, invokes, scene loads.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Action> nextFrame = new List<Action>();
        internal class Invocation { public MonoBehaviour owner; public string method; public float at; }

        /// <summary>Set by the host: rebuilds the scene named by Application.LoadLevel.</summary>
        public static Action<string> SceneLoader;
        public static bool QuitRequested;

        public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }
        internal static List<Component> ActiveComponents()
        {
            var list = new List<Component>();
            foreach (var o in objects)
                if (o.transform.parent == null) Collect(o, list);
            return list;
        }

        static void Collect(GameObject go, List<Component> list)
        {
            if (!go.activeSelf) return;
            list.AddRange(go.components);
            foreach (var child in go.transform.Children) Collect(child.gameObject, list);
        }

        /// <summary>Counts activation and parent changes, so a frame knows when its list went stale.</summary>
        internal static int hierarchyVersion;
        static int cachedVersion = -1;
        static List<Behaviour> cached;

        /// <summary>Runs an action at the start of the next frame (used by the kits' stand-ins).</summary>
        public static void OnNextFrame(Action a) { nextFrame.Add(a); }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Find(Type type, string method)
        {
            if (methods.TryGetValue((type, method), out var cached)) return cached;
            var t = type;
            MethodInfo found = null;
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
                if (m != null)
                {
                    found = m;
                    break;
                }
            }
            return methods[(type, method)] = found;
        }

        internal static object Send(Behaviour b, string method, object arg = null)
        {
            var m = Find(b.GetType(), method);
            if (m == null) return null;
            var ps = m.GetParameters();
            try
            {
                return m.Invoke(b, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
            }
            catch (TargetInvocationException e)
            {
                // As the engine does: the exception is logged and the frame goes on.
                Errors.Add(e.InnerException);
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        /// <summary>Exceptions the scripts threw, logged as the engine logs them.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b) || c.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform)
                foreach (var g in Tree(child.gameObject)) yield return g;
        }

        internal static void HierarchyChanged(GameObject go, bool before)
        {
            hierarchyVersion++;
            bool after = go.activeInHierarchy;
            if (before == after) return;
            foreach (var g in Tree(go).ToList())
            {
                if (!g.activeSelf) continue;
                if (after && !g.activeInHierarchy) continue;
                foreach (var c in g.components.ToList())
                {
                    if (after) Wake(c);
                    else if (c is Behaviour b && b.awoken && b.enabled)
                    {
                        coroutines.RemoveAll(r => r.owner == b);
                        Send(b, "OnDisable");
                    }
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co, false);
            return co;
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            switch (co.waitFor)
            {
                case null: return !endOfFrame;
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= co.resumeAt;
                case WWW w: w.Wait(); return !endOfFrame;
                case Coroutine inner: return inner.done && !endOfFrame;
                default: return !endOfFrame;
            }
        }

        static void Step(Coroutine co, bool endOfFrame)
        {
            while (co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Errors.Add(e);
                    Debug.LogError(e);
                    more = false;
                    co.stack.Clear();
                    break;
                }
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitFor = y;
                if (y is WaitForSeconds ws) co.resumeAt = Time.time + ws.seconds;
                if (y is WaitForEndOfFrame && endOfFrame) co.waitFor = null;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) continue;
                if (Ready(co, endOfFrame)) Step(co, endOfFrame);
            }
        }

        /// <summary>One frame of the player loop, with a step of dt seconds of real time.</summary>
        public static void Frame(float dt)
        {
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += dt;
            Time.frameCount++;
            foreach (var a in nextFrame.ToList())
            {
                nextFrame.Remove(a);
                a();
            }
            if (cachedVersion != hierarchyVersion)
            {
                cached = ActiveComponents().OfType<Behaviour>().ToList();
                cachedVersion = hierarchyVersion;
            }
            var behaviours = cached;
            int version = hierarchyVersion;
            foreach (var b in behaviours)
            {
                if (b.started || b.destroyed || !b.enabled || !b.awoken) continue;
                if (version != hierarchyVersion && !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                var r = Send(b, "Start");
                if (r is IEnumerator e) StartCoroutine((MonoBehaviour)b, e);
            }
            foreach (var b in behaviours)
            {
                if (b.destroyed || !b.enabled || !b.started || Find(b.GetType(), "Update") == null) continue;
                if (version != hierarchyVersion && !b.gameObject.activeInHierarchy) continue;
                Send(b, "Update");
            }
            if (invokes.Count > 0)
            {
                foreach (var i in invokes.Where(x => x.at <= Time.time).OrderBy(x => x.at).ToList())
                {
                    if (!invokes.Remove(i) || i.owner.destroyed) continue;
                    Send(i.owner, i.method);
                }
            }
            RunCoroutines(false);
            RunCoroutines(true);
            Input.EndFrame();
            if (pendingLevel != null)
            {
                var level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
            }
        }

        /// <summary>Runs OnGUI on every active behaviour and returns what it drew.</summary>
        public static List<string> Draw()
        {
            GUI.drawn.Clear();
            foreach (var c in ActiveComponents())
                if (c is Behaviour b && b.enabled && b.awoken) Send(b, "OnGUI");
            return GUI.drawn.ToList();
        }

        /// <summary>Sends a message (with an optional argument) to every active behaviour.</summary>
        public static void Broadcast(string method, object arg = null)
        {
            foreach (var c in ActiveComponents())
                if (c is Behaviour b && b.awoken && !b.destroyed) Send(b, method, arg);
        }

        static string pendingLevel;
        internal static void RequestLevel(string level) { pendingLevel = level; }

        /// <summary>Destroys every object not kept on load, then asks the host for the scene.</summary>
        public static void LoadScene(string level)
        {
            foreach (var go in objects.ToList())
                if (!go.keepOnLoad && !go.destroyed && go.transform.parent == null) go.DestroyObject();
            coroutines.RemoveAll(c => c.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
            SceneLoader?.Invoke(level);
        }

        /// <summary>Forgets every object and timer, as a new start of the player does.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList())
                if (!go.destroyed && go.transform.parent == null) go.DestroyObject();
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            nextFrame.Clear();
            pendingLevel = null;
            QuitRequested = false;
            Errors.Clear();
            Time.timeScale = 1;
            Time.time = Time.realtimeSinceStartup = 0;
        }
    }
}
