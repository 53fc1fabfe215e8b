// Unity engine stand-in: the driver that plays the engine's part. It delivers the lifecycle
// messages by name, advances time frame by frame, and runs Start, Update, Invoke, coroutines and
// OnGUI as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float rate;
        }

        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Queue<Action> posted = new Queue<Action>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>The length of a frame that Run uses.</summary>
        public static float frameTime = 0.0625f;

        public static GameObject[] Objects()
        {
            return all.ToArray();
        }

        /// <summary>Queues an action for the start of the next frame; any thread may call it.</summary>
        public static void Post(Action action)
        {
            lock (posted) posted.Enqueue(action);
        }

        /// <summary>Advances one frame of the given length.</summary>
        public static void Step(float deltaTime)
        {
            Time.unscaledDeltaTime = deltaTime;
            Time.time += deltaTime * Time.timeScale;
            Time.realtimeSinceStartup += deltaTime;

            while (true)
            {
                Action action;
                lock (posted)
                {
                    if (posted.Count == 0) break;
                    action = posted.Dequeue();
                }
                Guard(action);
            }
            foreach (MonoBehaviour mb in Live())
            {
                if (!mb.started && Live(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            // Step sends Update and OnGUI but never LateUpdate or FixedUpdate, both of which Unity
            // also sends. A behaviour that depends on either of those never has it run by this
            // driver.
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.started && Live(mb)) Call(mb, "Update");
            }
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.due > Time.time || !invokes.Contains(inv)) continue;
                if (inv.rate < 0) invokes.Remove(inv); else inv.due += Mathf.Max(inv.rate, 0.0001f);
                if (inv.target != null) Call(inv.target, inv.method);
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (Time.time >= co.resumeAt) Resume(co);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour mb in Live())
            {
                // OnGUI is sent once per frame here. Unity sends it once for each GUI event,
                // usually more than once per frame.
                if (mb.started && Live(mb)) Call(mb, "OnGUI");
            }
            Input.down = false;
        }

        /// <summary>Runs frames of frameTime until the given seconds have passed.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += frameTime) Step(frameTime);
        }

        /// <summary>Runs frames until the condition holds; false when it still does not after the given seconds.</summary>
        public static bool RunUntil(Func<bool> condition, float seconds)
        {
            for (float t = 0; t < seconds; t += frameTime)
            {
                if (condition()) return true;
                Step(frameTime);
            }
            return condition();
        }

        public static void MouseDown(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.down = !Input.held;
            Input.held = true;
        }

        public static void MouseUp()
        {
            Input.held = false;
        }

        /// <summary>Destroys every scene object that DontDestroyOnLoad did not keep.</summary>
        public static void LoadScene()
        {
            foreach (GameObject go in Objects())
            {
                if (go.transform.parent == null && !go.isAsset && !go.keepOnLoad) go.DestroyTree();
            }
        }

        /// <summary>Destroys everything and starts time again from zero.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Objects())
            {
                if (go.transform.parent == null) go.DestroyTree();
            }
            invokes.Clear();
            coroutines.Clear();
            lock (posted) posted.Clear();
            Resources.prefabs.Clear();
            Time.time = Time.realtimeSinceStartup = 0;
            Time.timeScale = 1;
            Input.held = Input.down = false;
        }

        /// <summary>Finds an object by name or by a path of names ending in it ('/a/b' starts at a root).</summary>
        public static GameObject Find(string path, bool includeInactive)
        {
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in all)
            {
                if (go.destroyed || go.transform.root.gameObject.isAsset) continue;
                if (!includeInactive && !go.activeInHierarchy) continue;
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i])
                {
                    t = t.parent;
                    i--;
                }
                if (i < 0 && (!path.StartsWith("/") || t == null)) return go;
            }
            return null;
        }

        /// <summary>The component or other engine type of that short name, from every loaded assembly.</summary>
        public static Type FindType(string name)
        {
            Type found;
            if (types.TryGetValue(name, out found)) return found;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] list;
                try { list = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { list = e.Types; }
                found = Array.Find(list, t => t != null && t.Name == name && typeof(Object).IsAssignableFrom(t));
                if (found != null) break;
            }
            types[name] = found;
            return found;
        }

        /// <summary>
        /// Calls a message by name: the most derived type's method of that name wins, public or not.
        /// An exception is logged, and the engine goes on, as Unity does.
        /// </summary>
        public static void Call(Component target, string method, object arg = null)
        {
            MethodInfo m = Lookup(target.GetType(), method);
            if (m != null) Guard(() => m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }));
        }

        internal static MethodInfo Lookup(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    mi => mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethod);
            }
            methods[key] = found;
            return found;
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private static IEnumerable<MonoBehaviour> Live()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in all.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb) list.Add(mb);
                }
            }
            return list;
        }

        private static bool Live(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy;
        }

        internal static void ChangeActive(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (go.destroyed || active != go.activeInHierarchy) return;
                if (active) Wake(c);
                else if (c is Behaviour b) Disable(b);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) ChangeActive(child.gameObject, active);
            }
            if (!active) coroutines.RemoveAll(co => co.owner != null && co.owner.gameObject == go);
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour) Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            if (b.enabledCalled) return;
            b.enabledCalled = true;
            if (b is MonoBehaviour) Call(b, "OnEnable");
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.enabledCalled) return;
            b.enabledCalled = false;
            if (b is MonoBehaviour) Call(b, "OnDisable");
        }

        internal static void Kill(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b) Disable(b);
            if (c.awoken && c is MonoBehaviour) Call(c, "OnDestroy");
            c.destroyed = true;
            invokes.RemoveAll(i => i.target == c);
            coroutines.RemoveAll(co => co.owner == c);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate)
        {
            invokes.Add(new Invocation { target = target, method = method, due = Time.time + time, rate = rate });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            Resume(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        private static void Resume(Coroutine co)
        {
            bool more = false;
            Guard(() => more = co.routine.MoveNext());
            if (!more)
            {
                co.done = true;
                return;
            }
            // Only a WaitForSeconds yield delays the routine by its seconds. Any other yielded
            // value, a nested Coroutine included, resumes it on the next frame here, whereas Unity
            // waits until the nested coroutine has finished.
            WaitForSeconds wait = co.routine.Current as WaitForSeconds;
            // A plain yield waits for the next frame.
            co.resumeAt = Time.time + (wait != null ? wait.seconds : 1e-6f);
        }
    }
}
