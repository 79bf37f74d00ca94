// Stand-in for the Unity engine's player loop: the frame (Start, Update, coroutines, tweens, LateUpdate,
// triggers, timed actions), cloning and destroying objects, and calling scripts' messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        static List<(float at, Action action)> timed = new List<(float, Action)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Frame(float deltaTime)
        {
            SceneManagement.SceneManager.LoadPending();
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.BeginFrame();
            foreach (var mb in Behaviours())
                if (!mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Invoke(mb, "Start");
                }
            foreach (var mb in Behaviours())
                if (mb.started && mb.isActiveAndEnabled) Invoke(mb, "Update");
            routines.RemoveAll(r => r.done);
            foreach (var r in routines.ToList()) r.Step();
            DG.Tweening.DOTween.Step(deltaTime);
            foreach (var mb in Behaviours())
                if (mb.started && mb.isActiveAndEnabled) Invoke(mb, "LateUpdate");
            // Triggers come after LateUpdate here, while Unity sends OnTriggerEnter in its physics
            // step before Update.
            CheckTriggers();
            foreach (var t in timed.Where(t => t.at <= Time.time + 0.0001f).ToList())
            {
                timed.Remove(t);
                Run(t.action);
            }
            Input.EndFrame();
        }

        public static List<GameObject> Roots()
        {
            return objects.Where(g => g.transform.parent == null).ToList();
        }

        public static void Quit()
        {
            foreach (var mb in Behaviours())
                if (mb.isActiveAndEnabled) Invoke(mb, "OnApplicationQuit");
        }

        /// <summary>Destroys every object, kept ones too, and forgets what was running.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) DestroyTree(go);
            objects.Clear();
            routines.Clear();
            timed.Clear();
            touching.Clear();
            DG.Tweening.DOTween.KillAll();
            PathologicalGames.PoolManager.Pools.Clear();
            Input.EndFrame();
        }

        internal static void Schedule(float seconds, Action action)
        {
            timed.Add((Time.time + seconds, action));
        }

        internal static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static bool Invoke(MonoBehaviour mb, string name, object arg = null)
        {
            var key = (mb.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = mb.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                methods[key] = m;
            }
            if (m == null) return false;
            // The return value is dropped, so a Start written as an IEnumerator never runs its
            // body, whereas Unity runs such a Start as a coroutine.
            try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        internal static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) go.SetActive(false);
            foreach (var child in go.transform.children.ToList()) DestroyTree(child.gameObject);
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Invoke(mb, "OnDestroy");
            foreach (var c in go.components) c.destroyed = true;
            go.destroyed = true;
            if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
            objects.Remove(go);
        }

        /// <summary>Copies an object and its children; references inside the copy point at the copy.</summary>
        internal static GameObject Clone(GameObject original)
        {
            // Every field is copied, private and unserialized ones too, and only non-generic
            // [Serializable] classes get a shallow copy of their own, so lists stay shared with
            // the original; Unity's Instantiate copies serialized fields and gives copies of
            // serializable classes and lists.
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(original, null, map);
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = f.GetValue(c);
                        if (value is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                        else if (value != null && !(value is Object) && !(value is string) && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false) && !value.GetType().IsGenericType)
                            f.SetValue(c, memberwiseClone.Invoke(value, null));
                    }
            clone.name = original.name + "(Clone)";
            if (original.asset || clone.activeSelfValue)
            {
                clone.activeSelfValue = false;
                clone.SetActive(true);
            }
            return clone;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var t = (Transform)original.transform.CloneRaw();
            t.children = new List<Transform>();
            t.parentValue = parent;
            if (parent != null) parent.children.Add(t);
            var go = new GameObject(original.name, t) { layer = original.layer, activeSelfValue = original.activeSelfValue };
            map[original] = go;
            map[original.transform] = t;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)c.CloneRaw();
                copy.go = go;
                copy.ResetClone();
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in original.transform.children) CloneTree(child.gameObject, t, map);
            return go;
        }

        /// <summary>
        /// Any two enabled colliders that start to overlap send OnTriggerEnter to both objects'
        /// scripts, once until they part; unlike Unity, there is no isTrigger or Rigidbody check
        /// and no OnTriggerStay or OnTriggerExit.
        /// </summary>
        static void CheckTriggers()
        {
            var colliders = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            touching.RemoveWhere(p => !colliders.Contains(p.Item1) || !colliders.Contains(p.Item2) || !p.Item1.Overlaps(p.Item2));
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if (!a.Overlaps(b) || touching.Contains((a, b))) continue;
                    touching.Add((a, b));
                    foreach (var mb in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Invoke(mb, "OnTriggerEnter", b);
                    foreach (var mb in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Invoke(mb, "OnTriggerEnter", a);
                }
        }
    }
}
