// Stand-in for the Unity player loop (HOST-facing: Engine.Step/Run/EndFrame/Quit/Reset/SceneObjects): keeps the scene
// objects, calls the Unity messages by reflection (private ones too), runs Start/Update, Invoke, coroutines, the
// physics step, Destroy at the end of the frame and scene loading. A script's exception is printed and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FixedDelta = 0.02f;
        const double Eps = 1e-5;

        internal static readonly object NoArg = new object();
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int deferDepth;
        static readonly List<GameObject> pending = new List<GameObject>();
        static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        internal sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
        }

        public static bool QuitRequested { get; private set; }

        // All live scene objects (roots and children, active or not), in creation order.
        public static IEnumerable<GameObject> SceneObjects => scene.ToArray();

        // One frame: time, Start, Update, due Invokes, coroutines, physics, then Destroys and a pending scene load.
        public static void Step()
        {
            Time.Advance();
            RunStarts();
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabledActive && !b.destroyed) Call(b, "Update");
            RunInvokes();
            RunCoroutines();
            // Physics steps here after Update, Invokes and coroutines, while Unity runs its fixed
            // physics steps before Update within a frame. Step itself sends Update but no
            // LateUpdate, which Unity sends to enabled behaviours after all Updates each frame.
            Physics2D.Simulate(Time.deltaTime);
            EndFrame();
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds / FixedDelta);
            for (int i = 0; i < n; i++) Step();
        }

        // The end of a frame: objects whose Destroy is due go, then a scene asked for by LoadScene is built.
        public static void EndFrame()
        {
            for (int i; (i = doomed.FindIndex(d => d.due <= Time.timeD + Eps)) >= 0;)
            {
                Object o = doomed[i].obj;
                doomed.RemoveAt(i);
                DestroyNow(o, true);
            }
            string load = SceneManager.pendingLoad;
            if (load != null)
            {
                SceneManager.pendingLoad = null;
                SceneManager.LoadSceneNow(load);
            }
        }

        // The app is closed: OnApplicationPause(true), OnApplicationQuit, PlayerPrefs saved.
        public static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            foreach (MonoBehaviour b in Behaviours())
                if (b.awoken && !b.destroyed) Send(b, "OnApplicationPause", true);
            foreach (MonoBehaviour b in Behaviours())
                if (b.awoken && !b.destroyed) Call(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        // Tests: everything goes (without messages); scenes, resources, time and pending calls are cleared.
        public static void Reset()
        {
            foreach (GameObject go in scene.ToArray())
                if (!go.destroyed && go.transform.m_parent is null) DestroyNow(go, false);
            scene.Clear();
            pending.Clear();
            doomed.Clear();
            invokes.Clear();
            coroutines.Clear();
            deferDepth = 0;
            QuitRequested = false;
            SceneManager.Reset();
            Resources.Clear();
            Time.Reset();
            Application.systemLanguage = SystemLanguage.English;
        }

        internal static void Register(GameObject go)
        {
            if (Resources.building > 0) go.isAsset = true;
            else scene.Add(go);
        }

        // Active scene objects and their components of the given type.
        internal static IEnumerable<Object> LiveObjects(Type type)
        {
            foreach (GameObject go in scene.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components.ToArray())
                    if (type.IsInstanceOfType(c)) yield return c;
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in scene.ToArray())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour b) list.Add(b);
            return list;
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                List<MonoBehaviour> todo = Behaviours().FindAll(b => b.enabledActive && !b.started);
                if (todo.Count == 0) return;
                foreach (MonoBehaviour b in todo)
                    if (b.enabledActive && !b.started && !b.destroyed)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
            }
        }

        // ---- activation (Awake / OnEnable / OnDisable)

        internal static void ActiveChanged(List<GameObject> tree, bool[] before)
        {
            for (int i = 0; i < tree.Count; i++)
            {
                bool now = tree[i].activeInHierarchy;
                if (now == before[i]) continue;
                if (now) Activate(tree[i]);
                else Deactivate(tree[i]);
            }
        }

        internal static void Activate(GameObject go)
        {
            if (go.isAsset || go.destroyed) return;
            if (deferDepth > 0)
            {
                if (!pending.Contains(go)) pending.Add(go);
                return;
            }
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.enabledActive && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.enabledActive = true;
                Call(b, "OnEnable");
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b)) continue;
                foreach (Coroutine co in coroutines.ToArray())
                    if (ReferenceEquals(co.owner, b)) Stop(co);
                if (b.enabledActive)
                {
                    b.enabledActive = false;
                    Call(b, "OnDisable");
                }
            }
        }

        // AddComponent on an active scene object.
        internal static void Added(MonoBehaviour b)
        {
            if (deferDepth > 0) Activate(b.gameObject);
            else Wake(b);
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            GameObject go = b.gameObject;
            if (go is null || go.isAsset || !b.awoken) return;
            if (b.enabled && !b.enabledActive && go.activeInHierarchy)
            {
                b.enabledActive = true;
                Call(b, "OnEnable");
            }
            else if (!b.enabled && b.enabledActive)
            {
                b.enabledActive = false;
                Call(b, "OnDisable");
            }
        }

        // Awake/OnEnable held back while a scene build or an Instantiate copy was being made.
        internal static void Flush()
        {
            while (deferDepth == 0 && pending.Count > 0)
            {
                GameObject[] list = pending.ToArray();
                pending.Clear();
                foreach (GameObject go in list)
                    if (go.activeInHierarchy) Activate(go);
            }
        }

        // ---- destruction

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj) doomed.Add((obj, Time.timeD + t));
        }

        internal static void UnloadScene()
        {
            foreach (GameObject go in scene.ToArray())
                if (!go.destroyed && go.transform.m_parent is null && !go.keep) DestroyNow(go, true);
        }

        static void DestroyNow(Object o, bool messages)
        {
            if (!o) return;
            if (o is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            if (o is GameObject go)
            {
                List<GameObject> tree = go.transform.Tree();
                if (messages)
                    foreach (GameObject g in tree)
                        foreach (Component c in g.components.ToArray())
                            if (c is MonoBehaviour b && !b.destroyed) Retire(b);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components) c.destroyed = true;
                    g.destroyed = true;
                    scene.Remove(g);
                    pending.Remove(g);
                }
                go.transform.m_parent?.children.Remove(go.transform);
                return;
            }
            if (o is Component comp)
            {
                if (comp is MonoBehaviour b && messages) Retire(b);
                comp.gameObject?.components.Remove(comp);
            }
            o.destroyed = true;
        }

        static void Retire(MonoBehaviour b)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (ReferenceEquals(co.owner, b)) Stop(co);
            invokes.RemoveAll(i => ReferenceEquals(i.owner, b));
            if (b.enabledActive)
            {
                b.enabledActive = false;
                Call(b, "OnDisable");
            }
            if (b.awoken) Call(b, "OnDestroy");
        }

        // ---- messages by name

        static MethodInfo[] Methods(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
                methods[(type, name)] = found = list.ToArray();
            }
            return found;
        }

        internal static void Call(MonoBehaviour b, string name) => Send(b, name, NoArg);

        // Calls the behaviour's method of that name (most derived first) taking the value, or taking nothing;
        // false when it has none.
        internal static bool Send(MonoBehaviour b, string name, object value)
        {
            MethodInfo zero = null, one = null;
            foreach (MethodInfo m in Methods(b.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) zero ??= m;
                else if (value != NoArg && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) one ??= m;
            }
            MethodInfo call = one ?? zero;
            if (call == null) return false;
            try
            {
                call.Invoke(b, call == one ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e, b.GetType().Name + "." + name);
            }
            return true;
        }

        internal static void Report(Exception e, string where)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " (in " + where + ")");
            foreach (string line in (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("at System.Reflection") && !l.StartsWith("at InvokeStub_")).Take(3))
                Console.WriteLine("  " + line);
        }

        // ---- Invoke

        internal static void AddInvoke(MonoBehaviour b, string method, float time) =>
            invokes.Add(new Invocation { owner = b, method = method, due = Time.timeD + time });

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.Where(i => i.due <= Time.timeD + Eps).OrderBy(i => i.due).ToList())
            {
                if (!invokes.Remove(i) || i.owner.destroyed) continue;
                if (!Send(i.owner, i.method, NoArg))
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }

        // ---- coroutines: null = next frame, WaitForSeconds = scaled time, Coroutine/IEnumerator = until it ends

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            if (co.done) return;
            if (co.owner.destroyed)
            {
                Stop(co);
                return;
            }
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e, co.owner.GetType().Name + " coroutine");
                more = false;
            }
            if (co.done) return;
            if (!more)
            {
                Finish(co);
                return;
            }
            co.child = null;
            co.resumeFrame = Time.frameCount + 1;
            co.resumeAt = double.MinValue;
            switch (co.routine.Current)
            {
                case WaitForSeconds w:
                    co.resumeAt = Time.timeD + w.seconds;
                    break;
                case Coroutine c:
                    if (!c.done) co.child = c;
                    break;
                case IEnumerator e:
                    Coroutine nested = StartCoroutine(co.owner, e);
                    if (!nested.done) co.child = nested;
                    break;
            }
        }

        static void Finish(Coroutine co)
        {
            Stop(co);
            foreach (Coroutine w in coroutines.ToArray())
                if (ReferenceEquals(w.child, co))
                {
                    w.child = null;
                    Advance(w);
                }
        }

        internal static void Stop(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && co.child is null && Time.frameCount >= co.resumeFrame && Time.timeD + Eps >= co.resumeAt)
                    Advance(co);
        }
    }
}
