// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name = string.Empty;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>
        /// Only a GameObject can be cloned here; Unity's Instantiate also takes a component and
        /// returns its copy.
        /// </summary>
        public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original); }
        /// <summary>
        /// Destruction happens at once and only a GameObject is accepted, whereas Unity's Destroy
        /// waits until the end of the frame and also takes components.
        /// </summary>
        public static void Destroy(Object obj) { Engine.DestroyTree((GameObject)obj); }
        public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).transform.root.gameObject.kept = true; }

        internal object CloneRaw() { return MemberwiseClone(); }
        /// <summary>
        /// This gives only the name; Unity's ToString adds the type in brackets.
        /// </summary>
        public override string ToString() { return name; }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelfValue = true, kept, asset;
        public int layer;

        public Transform transform { get; private set; }

        public GameObject(string name = "New Game Object", params Type[] types)
            : this(name, types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform())
        {
            foreach (var t in types.Where(t => t != typeof(RectTransform)))
                AddComponent(t);
        }

        internal GameObject(string name, Transform t)
        {
            this.name = name;
            transform = t;
            t.go = this;
            components.Add(t);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy { get { return activeSelfValue && !asset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (value == activeSelfValue) return;
            var tree = transform.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
            var before = tree.Select(g => g.activeInHierarchy).ToList();
            activeSelfValue = value;
            for (int i = 0; i < tree.Count; i++)
                if (tree[i].activeInHierarchy != before[i])
                    tree[i].ActivationChanged(!before[i]);
        }

        internal void ActivationChanged(bool nowActive)
        {
            foreach (var c in components.ToList())
            {
                if (!activeInHierarchy && nowActive) return;
                if (nowActive) c.Activated();
                else c.Deactivated();
            }
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (activeInHierarchy) c.Activated();
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return new T[0];
            var list = new List<T>(components.OfType<T>());
            foreach (var child in transform.children)
                list.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            return list.ToArray();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
                found |= Engine.Invoke(mb, methodName);
            if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        internal virtual void Activated() { }
        internal virtual void Deactivated() { }
        internal virtual void ResetClone() { }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (value == enabledValue) return;
                enabledValue = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy)
                    Engine.Invoke(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return enabledValue && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> routines = new List<Coroutine>();

        internal override void Activated()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Invoke(this, "Awake");
            }
            if (enabled && gameObject.activeInHierarchy) Engine.Invoke(this, "OnEnable");
        }

        internal override void Deactivated()
        {
            if (enabled) Engine.Invoke(this, "OnDisable");
            StopAllCoroutines();
        }

        internal override void ResetClone()
        {
            awoken = started = false;
            routines = new List<Coroutine>();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            routines.Add(c);
            Engine.routines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in routines.Where(c => c.root == routine).ToList()) c.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (var c in routines.ToList()) c.Stop();
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waiting;
        float until;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            owner.routines.Remove(this);
        }

        internal void Step()
        {
            if (done) return;
            if (waiting is WaitForSeconds && Time.time + 0.0001f < until) return;
            if (waiting is WWW w && !w.isDone) return;
            if (waiting is Coroutine c && !c.done) return;
            waiting = null;
            while (stack.Count > 0)
            {
                bool more;
                try { more = stack.Peek().MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); return; }
                if (!more) { stack.Pop(); continue; }
                var current = stack.Peek().Current;
                if (current is IEnumerator nested) { stack.Push(nested); continue; }
                if (current is WaitForSeconds s) until = Time.time + s.seconds;
                waiting = current;
                return;
            }
            Stop();
        }
    }
}
