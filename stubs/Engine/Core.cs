// Stand-in for the Unity engine core (UnityEngine): objects, game objects, components, transforms,
// MonoBehaviour with coroutines and Invoke on the engine clock. Only the members the game calls,
// plus what the host (stubs/Player) needs to drive them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = string.Empty;
        public virtual string name { get => objectName; set => objectName = value; }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be passed here. A component throws InvalidCastException,
            // whereas Unity copies the component's object and returns the copied component.
            return (T)(Object)((GameObject)(Object)original).Clone(null);
        }

        public override string ToString() => name;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public class GameObject : Object
    {
        // Every object of the loaded scene, prefabs included; cleared when the host switches scene.
        public static readonly List<GameObject> all = new List<GameObject>();
        // Behaviours whose Awake and Start the host has yet to call.
        public static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();

        readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public bool isPrefab;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform();
            Attach(transform);
            all.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here, and no OnEnable or OnDisable runs as it would in Unity.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public IEnumerable<Component> Components => components;

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            // Awake waits for the host here. Unity calls it inside AddComponent on an active
            // object.
            if (c is MonoBehaviour mb) pendingStart.Add(mb);
        }

        /// <summary>
        /// A tag that is not defined matches nothing and gives null here. Unity throws for an
        /// undefined tag.
        /// </summary>
        public static GameObject FindWithTag(string tag) =>
            all.FirstOrDefault(g => g.tag == tag && !g.isPrefab && g.activeInHierarchy);

        // Copies this object with its children and components; component fields are copied as they are.
        internal GameObject Clone(Transform parent)
        {
            // The copy keeps the name unchanged. Unity appends "(Clone)".
            GameObject copy = new GameObject(name) { active = active, tag = tag };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                // Fields are copied shallowly, so references to objects inside the copied
                // hierarchy still point at the originals. Unity redirects them to the copies.
                copy.Attach(c.Copy());
            }
            if (parent != null) copy.transform.SetParent(parent, false);
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component { }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            // Rotation is ignored both ways. Unity rotates the local position by the parents'
            // rotations.
            get => parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition);
            set
            {
                if (parentTransform == null) { localPosition = value; return; }
                Vector3 s = parentTransform.lossyScale, d = value - parentTransform.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        internal override Component Copy() => throw new InvalidOperationException("a transform is not copied");
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction { }

    // The engine clock: only the host moves it (Time.Advance); coroutine steps and Invokes run in time order.
    public static class Time
    {
        class Job { public float due; public long order; public Action run; public MonoBehaviour owner; public string method; }
        static readonly List<Job> jobs = new List<Job>();
        static long counter;
        public static float time { get; private set; }

        internal static void Schedule(float delay, Action run, MonoBehaviour owner = null, string method = null) =>
            jobs.Add(new Job { due = time + delay, order = counter++, run = run, owner = owner, method = method });

        internal static bool Has(MonoBehaviour owner, string method) => jobs.Any(j => j.owner == owner && j.method == method);
        internal static void Cancel(MonoBehaviour owner, string method) => jobs.RemoveAll(j => j.owner == owner && (method == null || j.method == method));

        public static void Advance(float seconds, Action<Exception> onError = null)
        {
            float end = time + seconds;
            while (true)
            {
                Job next = jobs.Where(j => j.due <= end).OrderBy(j => j.due).ThenBy(j => j.order).FirstOrDefault();
                if (next == null) break;
                jobs.Remove(next);
                time = Math.Max(time, next.due);
                try { next.run(); }
                catch (Exception e) { if (onError == null) throw; onError(e is TargetInvocationException t ? t.InnerException : e); }
            }
            time = end;
        }

        public static void Reset() { jobs.Clear(); time = 0; }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Step(routine);
            return new Coroutine();
        }

        void Step(IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            // Any other yield, such as null or a nested coroutine, resumes after zero seconds.
            // Unity waits a frame, or until the nested coroutine ends.
            float delay = routine.Current is WaitForSeconds w ? w.seconds : 0f;
            Time.Schedule(delay, () => Step(routine), this, "coroutine");
        }

        public void Invoke(string methodName, float time)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Time.Schedule(time, () => m.Invoke(this, null), this, methodName);
        }

        public bool IsInvoking(string methodName) => Time.Has(this, methodName);
        public void CancelInvoke(string methodName) => Time.Cancel(this, methodName);
    }
}
