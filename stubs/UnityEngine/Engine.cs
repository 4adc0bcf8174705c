// Stand-in for the Unity engine's player loop: the host-facing entry that example/ and tests/ call
// (not a Unity type). Each Step is one frame: Start for new scripts, the 2D physics step (trigger
// enter/exit), Update, due Invoke calls, then the end-of-frame destroys. An exception in a script
// callback is logged and counted, and the frame goes on, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            public readonly MonoBehaviour target;
            public readonly string method;
            public float due;
            public readonly float rate;
            public Invocation(MonoBehaviour target, string method, float due, float rate) { this.target = target; this.method = method; this.due = due; this.rate = rate; }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Errors logged since the last Reset (script exceptions, Debug.LogError).</summary>
        public static int ErrorCount { get; internal set; }

        /// <summary>Empties the scene, assets, settings and clock, and seeds Random.</summary>
        public static void Reset(int seed = 0)
        {
            objects.Clear(); destroyQueue.Clear(); invokes.Clear();
            Physics2D.Reset(); Resources.assets.Clear(); PlayerPrefs.values.Clear();
            Time.time = 0; ErrorCount = 0;
            Random.InitState(seed);
        }

        /// <summary>The root objects of the scene, in the order they were made.</summary>
        public static IEnumerable<GameObject> SceneRoots => objects.Where(o => o.inScene && o.transform.parent == null).ToList();

        /// <summary>A new GameObject that is an asset (a prefab), outside the scene: it never wakes, updates or collides.</summary>
        public static GameObject Asset(string name) => new GameObject(name) { asset = true };

        /// <summary>Plays frames for the given seconds of game time.</summary>
        public static void Run(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds / Time.deltaTime); i > 0; i--) Step();
        }

        public static void Step()
        {
            Time.time += Time.deltaTime;
            for (bool any = true; any;)
            {
                any = false;
                foreach (var behaviour in Live().Where(b => !b.started).ToList())
                    if (IsLive(behaviour)) { behaviour.started = any = true; Call(behaviour, "Start"); }
            }
            Physics2D.Step();
            foreach (var behaviour in Live().Where(b => b.started).ToList())
                if (IsLive(behaviour)) Call(behaviour, "Update");
            foreach (var invocation in invokes.Where(i => i.due <= Time.time + 1e-4f).ToList())
            {
                if (invocation.target.destroyed || !invokes.Contains(invocation)) continue;
                if (invocation.rate > 0) invocation.due += invocation.rate; else invokes.Remove(invocation);
                Call(invocation.target, invocation.method);
            }
            DestroyQueued();
        }

        /// <summary>Enabled scripts on active scene objects.</summary>
        static IEnumerable<MonoBehaviour> Live() => objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(IsLive);

        static bool IsLive(MonoBehaviour b) => b.enabled && b.awoken && !b.destroyed && b.gameObject.inScene && b.gameObject.activeInHierarchy;

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour behaviour && !behaviour.awoken) { behaviour.awoken = true; Call(behaviour, "Awake"); }
        }

        static void DestroyQueued()
        {
            while (destroyQueue.Count > 0)
            {
                var obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (obj.destroyed) continue;
                if (obj is GameObject gameObject) DestroyTree(gameObject);
                else if (obj is Component component && !(component is Transform)) { component.destroyed = true; component.gameObject.components.Remove(component); }
                else obj.destroyed = true;
            }
            invokes.RemoveAll(i => i.target.destroyed);
        }

        static void DestroyTree(GameObject gameObject)
        {
            foreach (var child in gameObject.transform.children.ToArray()) DestroyTree(child.gameObject);
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            foreach (var component in gameObject.components) component.destroyed = true;
            gameObject.destroyed = true;
            objects.Remove(gameObject);
        }

        /// <summary>Calls a script method by name (private too), with the value when it takes one; false when there is none.</summary>
        internal static bool Call(MonoBehaviour target, string name, object value = null)
        {
            var method = Find(target.GetType(), name);
            if (method == null) return false;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }
    }
}
