// Stand-in for the Unity engine (not Unity's code): the object model the scripts use,
// Object, GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS0660, CS0661 // Unity's Object compares by identity and destroyed state
namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public override string ToString() => name;

        public static void Destroy(Object obj, float t = 0f) => Engine.ScheduleDestroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = target is GameObject go ? go.transform : ((Component)target).transform;
            while (!(t.parent is null)) t = t.parent;
            t.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        /// <summary>
        /// Only a GameObject can be cloned here, and passing a component throws
        /// InvalidCastException, unlike Unity, which clones the component's object and returns the
        /// copied component.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
            => (T)(Object)Engine.Clone((GameObject)(Object)original, parent, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Instantiate(original, position, rotation, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => (T)(Object)Engine.Clone((GameObject)(Object)original, parent, position, rotation);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.Live().SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
            var result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        [NonSerialized] internal bool active = true, prefab, kept;
        [NonSerialized] internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every object gets a RectTransform, unlike Unity, where plain GameObjects get a
            // Transform.
            Engine.Attach(this, new RectTransform());
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Engine.Attach(this, c);
            Engine.TryAwake(c);
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (!c.destroyed && c is T t) return t;
            return default;
        }

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy) return new T[0];
            return components.Where(c => !c.destroyed).OfType<T>()
                .Concat(transform.children.SelectMany(ch => ch.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; !(t is null); t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public static GameObject Find(string name)
        {
            // Names are compared whole, unlike Unity, where a name containing a slash is treated
            // as a path through the hierarchy.
            foreach (var go in Engine.Live())
                if (go.name == name) return go;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

        /// <summary>
        /// A tag that no object has gives an empty array, unlike Unity, which throws for a tag that
        /// is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(go => go.tag == tag).ToArray();

        /// <summary>Calls the named method, private ones too, on every script of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (var mb in components.OfType<MonoBehaviour>().ToArray())
            {
                var method = Engine.MethodOf(mb.GetType(), methodName);
                if (method == null) continue;
                received = true;
                Engine.Invoke(mb, method, value);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;
        [NonSerialized] internal List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(routine);
            co.Step();
            if (!co.done) routines.Add(co);
            return co;
        }

        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>A running coroutine and what it waits for: a frame, game time or a scene load.</summary>
    public sealed class Coroutine
    {
        readonly IEnumerator routine;
        object waitingFor;
        double resumeAt;
        int yieldedAt;
        internal bool done;

        internal Coroutine(IEnumerator routine) => this.routine = routine;

        /// <summary>
        /// Any yield other than these two, including another Coroutine, resumes on the next frame,
        /// unlike Unity, which waits for a yielded Coroutine to finish.
        /// </summary>
        internal bool Ready => waitingFor switch
        {
            WaitForSeconds _ => Time.now >= resumeAt - Engine.Epsilon,
            AsyncOperation op => op.isDone,
            _ => Engine.frameCount > yieldedAt,
        };

        internal void Step()
        {
            // An exception ends the coroutine and reaches whoever called Step, unlike Unity, which
            // logs it and carries on with the frame.
            try { done = !routine.MoveNext(); }
            catch { done = true; throw; }
            if (done) return;
            waitingFor = routine.Current;
            yieldedAt = Engine.frameCount;
            if (waitingFor is WaitForSeconds w) resumeAt = Time.now + w.seconds;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
