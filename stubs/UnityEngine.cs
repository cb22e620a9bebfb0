// Stand-in for the Unity engine (UnityEngine): scene objects, components, messages, coroutines and
// the frame loop, as far as src/ calls them. Not a rebuilt engine: the class Host at the end is the
// host's part (the editor's or player's), a frame step and a clean slate, for the example and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static readonly List<Object> pending = new List<Object>();
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object o) { if (o) pending.Add(o); }
        public static void DestroyImmediate(Object o) { if (o) o.Kill(); }
        /// <summary>
        /// Unity also clones components and other assets; this stub casts to GameObject, so
        /// anything else throws InvalidCastException.
        /// </summary>
        public static Object Instantiate(Object original) { return ((GameObject)original).Clone(); }
        /// <summary>
        /// Empty here: Unity keeps the object through a scene load, and this stub has no scene
        /// loading.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { }

        internal virtual void Kill() { destroyed = true; }

        internal static void DestroyPending()
        {
            foreach (var o in pending.ToArray()) if (o) o.Kill();
            pending.Clear();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;

        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy
        {
            get { return activeSelf && !asset && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            scene.Add(this);
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>A type name from any loaded assembly.</summary>
        public Component AddComponent(string className)
        {
            return AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null));
        }

        Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (activeInHierarchy && c is MonoBehaviour m) m.Wake();
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        /// <summary>
        /// Unity sends OnDisable when an object stops being active in the hierarchy; this stub
        /// sends messages only on activation, never on deactivation.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Enable();
        }

        void Enable()
        {
            foreach (var m in components.OfType<MonoBehaviour>().ToArray()) m.Wake();
            foreach (var t in transform.children.ToArray()) if (t.gameObject.activeSelf) t.gameObject.Enable();
        }

        /// <summary>Active objects only: a name, or a path such as "/Panel/Button" ('/' first: a root).</summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            foreach (var go in scene.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && !(t is null) && t.name == parts[i]) { t = t.parent; i--; }
                if (i < 0 && (t is null || !path.StartsWith("/"))) return go;
            }
            return null;
        }

        /// <summary>
        /// Unity sends OnDisable and OnDestroy to the behaviours of a destroyed object; this stub
        /// sends neither.
        /// </summary>
        internal override void Kill()
        {
            transform.parent = null;
            foreach (var t in transform.children.ToArray()) t.gameObject.Kill();
            foreach (var c in components) c.destroyed = true;
            scene.Remove(this);
            base.Kill();
        }

        internal GameObject Clone()
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(this, map);
            foreach (var pair in map) if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            if (copy.activeSelf) copy.Enable();
            return copy;
        }

        static GameObject Copy(GameObject from, Dictionary<Object, Object> map)
        {
            // Unity names a copy after the original with "(Clone)" appended; this stub keeps the
            // original name.
            var go = new GameObject(from.name) { layer = from.layer, activeSelf = from.activeSelf };
            map[from] = go;
            map[from.transform] = go.transform;
            go.transform.localPosition = from.transform.localPosition;
            go.transform.localRotation = from.transform.localRotation;
            go.transform.localScale = from.transform.localScale;
            foreach (var c in from.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                map[c] = n;
            }
            foreach (var t in from.transform.children) Copy(t.gameObject, map).transform.parent = go.transform;
            return go;
        }

        /// <summary>Public fields of the project's components, all fields of stand-in ones.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool standIn = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || standIn) && !f.IsNotSerialized) f.SetValue(to, Remap(f.GetValue(from), map));
            to.Copied();
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object copy)) return copy;
            if (!(value is Object[] items)) return value;
            var array = (Object[])items.Clone();
            for (int i = 0; i < array.Length; i++) array[i] = (Object)Remap(array[i], map);
            return array;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

        /// <summary>Called on a copy made by Instantiate once its fields are copied.</summary>
        internal virtual void Copied() { }

        internal override void Kill()
        {
            gameObject.components.Remove(this);
            base.Kill();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// In Unity enabled is a property whose change sends OnEnable or OnDisable; here it is a
        /// plain field that sends nothing.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        [NonSerialized] bool awoken;
        [NonSerialized] internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Host.Routine { owner = this, body = routine };
            if (Host.Advance(r)) Host.routines.Add(r);
        }

        /// <summary>Ends this behaviour's routines; none of them runs again.</summary>
        public void StopAllCoroutines()
        {
            foreach (var r in Host.routines) if (r.owner == this) r.owner = null;
        }

        /// <summary>Calls the named method after time seconds, in the next frame at the earliest.</summary>
        public void Invoke(string methodName, float time)
        {
            MethodInfo m = Method(methodName);
            if (m == null) Debug.LogWarning("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
            else Host.invokes.Add(new Host.Call { owner = this, method = m, at = Time.now + time, frame = Time.frameCount });
        }

        internal void Wake()
        {
            if (!awoken) { awoken = true; Send("Awake"); }
            if (enabled) Send("OnEnable");
        }

        internal void Send(string message)
        {
            MethodInfo m = Method(message);
            // Unity runs a message method that returns IEnumerator as a coroutine; here the
            // returned enumerator is dropped, so its body never runs.
            if (m != null) m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        MethodInfo Method(string name)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, Any, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }
    }

    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>Setting it keeps the local values.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            // Unity's parent setter keeps the world position, rotation and scale; this stub keeps
            // the local ones, so the world pose moves with the new parent.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        internal Vector3 lossyScale
        {
            get { return parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parent is null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
            set
            {
                if (parent is null) { localPosition = value; return; }
                Vector3 s = parent.lossyScale;
                localPosition = Vector3.Scale(Quaternion.Inverse(parent.rotation) * (value - parent.position), new Vector3(1 / s.x, 1 / s.y, 1 / s.z));
            }
        }

        public Quaternion rotation
        {
            get { return parent is null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public int childCount { get { return children.Count; } }

        public int GetChildCount() { return children.Count; }
        public Transform GetChild(int index) { return children[index]; }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

        /// <summary>A direct child's name, or a path of them such as "a/b".</summary>
        public Transform FindChild(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/')) t = t?.children.Find(c => c.name == part);
            return t;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The host's part: what the editor or player does around the scripts.</summary>
    public static class Host
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public double at; public int frame; }
        internal class Call { public MonoBehaviour owner; public MethodInfo method; public double at; public int frame; }
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Call> invokes = new List<Call>();

        /// <summary>Runs the routine to its next yield; false once it has ended.</summary>
        internal static bool Advance(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            r.frame = Time.frameCount;
            // Unity waits for a yielded IEnumerator or Coroutine to finish and honours
            // WaitForEndOfFrame; here every yield but WaitForSeconds resumes in the next frame.
            r.at = r.body.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
            return true;
        }

        /// <summary>One frame: Start, Update, routines and Invoke, LateUpdate, OnGUI, destroys, input cleared.</summary>
        public static void Step(float deltaTime)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            Time.now += deltaTime;
            GL.vertices.Clear();
            GUILayout.labels.Clear();
            var behaviours = GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(Live).Where(b => !b.started).ToList()) { b.started = true; b.Send("Start"); }
            Send(behaviours, "Update");
            foreach (var r in routines.ToArray())
                if (!r.owner || (Due(r.frame, r.at) && !Advance(r))) routines.Remove(r);
            foreach (var c in invokes.ToArray())
                if (!c.owner) invokes.Remove(c);
                else if (Due(c.frame, c.at)) { invokes.Remove(c); c.method.Invoke(c.owner, BindingFlags.DoNotWrapExceptions, null, null, null); }
            Send(behaviours, "LateUpdate");
            Send(behaviours, "OnGUI");
            Object.DestroyPending();
            Input.EndFrame();
            GUILayout.pressed.Clear();
        }

        static bool Due(int frame, double at) { return frame < Time.frameCount && Time.now >= at; }
        static bool Live(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        static void Send(List<MonoBehaviour> behaviours, string message)
        {
            foreach (var b in behaviours) if (Live(b) && b.started) b.Send(message);
        }

        /// <summary>A clean slate: no objects, assets, routines, input; time, paths and screen reset.</summary>
        public static void Clear()
        {
            foreach (var go in GameObject.scene.ToArray()) if (go && go.transform.parent is null) go.Kill();
            GameObject.scene.Clear();
            routines.Clear();
            invokes.Clear();
            Object.DestroyPending();
            Resources.assets.Clear();
            Input.Reset();
            GUILayout.pressed.Clear();
            Time.now = 0;
            Time.frameCount = 0;
            Application.dataPath = null;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Screen.width = 1136;
            Screen.height = 640;
        }
    }
}
