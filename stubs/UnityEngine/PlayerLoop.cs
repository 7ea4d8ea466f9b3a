// Not part of Unity: the stand-in's player loop in simulated time (what the engine does between the game's callbacks)
// and the few entry points the host program drives it with.
//
// Host-side API (all static):
//   DataPath = dir                  Application.dataPath; streamingAssetsPath is DataPath + "/StreamingAssets"
//   SceneLoader = name => ...       builds the named scene; called inside BuildScene by LoadScene and LoadSceneAsync
//   LoadScene(name)                 destroys every object, then BuildScene(() => SceneLoader(name))
//   BuildScene(build)               runs build: the objects it makes are scene objects and wake up only afterwards;
//                                   then FillBlankFields() and Awake/OnEnable on every active new component
//   ArrayLengths["Type.field"] = n  length given to a null serialized array by FillBlankFields (else 0)
//   FillBlankFields()               null serialized fields (public or [SerializeField], not [HideInInspector]) of
//                                   scene MonoBehaviours: GameObject, Transform or BlankInScene types get a blank
//                                   child named after the field ("field[i]" in arrays); strings get "", UnityEvents a new one
//   Prefab(go)                      marks go (made in a scene build) as an asset: never active, found or updated;
//                                   Instantiate / NGUITools.AddChild copies of it are live
//   Step(); RunFrames(n); RunSeconds(s)   one frame is FrameTime (1/60 s) of simulated time
//   Press(key)                      the key is down during the next frame only
//   Click(screenPos)                mouse button 0 goes down at screenPos during the next frame
//   QuitRequested                   Application.Quit ran and no OnApplicationQuit called CancelQuit
//   Roots(); Components(go)         the live root objects; go's components as they are (no blanks supplied)
//   Send(go, method, args)          calls method on every component of go that has it (NGUI's OnClick and such)
// Blank scene objects: on a scene object (made in a scene build, a copy of one, or a blank), Transform.Find and
// GetChild create missing children blank, and GetComponent of a [BlankInScene] type (NGUI widgets, tweens, sliders,
// BoxCollider, AudioSource, Camera) adds a blank one. Project MonoBehaviours are never supplied.
// Exceptions thrown by game callbacks are printed with their stack, and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float FrameTime = 1f / 60f;
        public static Action<string> SceneLoader;
        public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>();
        public static bool QuitRequested { get; private set; }
        public static string DataPath { get => Application.dataPath; set => Application.dataPath = value; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Pending> destroys = new List<Pending>();
        internal static bool building, quitCancelled;
        internal static int hold;   // > 0 while objects are built or copied: their components wake up afterwards
        internal static double now;
        static AsyncOperation sceneOp;
        static string sceneName;

        internal sealed class Pending
        {
            public readonly Object target; public readonly string method; public readonly double at; public readonly int frame;
            public Pending(Object target, string method, float delay)
            { this.target = target; this.method = method; at = now + delay; frame = Time.frameCount; }
        }

        // ---- host side ----
        public static void BuildScene(Action build)
        {
            building = true; hold++;
            try { build(); FillBlankFields(); }
            finally { building = false; hold--; }
            WakePending();
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject g in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(g);
            coroutines.Clear(); invokes.Clear(); destroys.Clear();
            if (SceneLoader == null) Debug.LogError("No scene loader for " + name);
            else BuildScene(() => SceneLoader(name));
        }

        public static void Prefab(GameObject go) { go.asset = true; }

        public static List<GameObject> Roots() => objects.Where(g => g.transform.parent == null).ToList();
        public static List<Component> Components(GameObject go) => go.Live.ToList();
        public static void Send(GameObject go, string method, params object[] args)
        {
            foreach (Component c in go.Live.ToList())
            {
                MethodInfo m = FindMethod(c.GetType(), method, args.Length == 1);
                if (m != null) Call(c, m, m.GetParameters().Length == 0 ? null : args);
            }
        }

        public static void Press(KeyCode key) { Input.pending.Add(key); }
        public static void Click(Vector3 screenPos) { Input.pendingClick = screenPos; }

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Step(); }
        public static void RunSeconds(float s) { RunFrames((int)Math.Ceiling(s / FrameTime - 1e-4)); }

        public static void Step()
        {
            Time.frameCount++;
            // Time advances by exactly FrameTime per Step, so frame 30 has Time.time 0.5 and every
            // deltaTime is 1/60 s. In Unity, frame length varies with real time.
            now = Time.frameCount * (double)FrameTime;
            Time.time = (float)now;
            Time.deltaTime = FrameTime;
            Input.BeginFrame();

            List<MonoBehaviour> list = behaviours.ToList();
            foreach (MonoBehaviour b in list)
            {
                if (!b.started && Live(b))
                {
                    b.started = true;
                    if (Message(b, "Start") is IEnumerator e) b.StartCoroutine(e);
                }
            }
            // FixedUpdate runs exactly once per frame, just before Update. Unity runs it zero or
            // more times per frame on its own fixed time step.
            foreach (MonoBehaviour b in list) if (b.fixedUpdate != null && b.started && Live(b)) Run(b.fixedUpdate);
            foreach (MonoBehaviour b in list) if (b.update != null && b.started && Live(b)) Run(b.update);

            foreach (Pending p in invokes.Where(p => p.at <= now + 1e-6 && p.frame < Time.frameCount).ToList())
            {
                invokes.Remove(p);
                if (!p.target.destroyed) Call(p.target, FindMethod(p.target.GetType(), p.method, false), null, p.method);
            }
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.frame < Time.frameCount && now + 1e-6 >= c.resumeAt
                    && (c.waitFor == null || c.waitFor.done) && (c.waitOp == null || c.waitOp.isDone))
                    Advance(c);
            coroutines.RemoveAll(c => c.done);

            foreach (Pending p in destroys.Where(p => p.at <= now + 1e-6).ToList())
            {
                destroys.Remove(p);
                DestroyNow(p.target);
            }
            if (sceneOp != null)
            {
                sceneOp.progress = 0.9f;
                if (sceneOp.allowSceneActivation)
                {
                    AsyncOperation op = sceneOp;
                    sceneOp = null;
                    LoadScene(sceneName);
                    op.progress = 1; op.isDone = true;
                }
            }
            Input.EndFrame();
        }

        // ---- engine side ----
        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            behaviours.Add(b);
            // Only Update and FixedUpdate are bound as per-frame callbacks, and only when they are
            // void with no parameters. Unity also calls LateUpdate each frame, after Update.
            b.update = Callback(b, "Update");
            b.fixedUpdate = Callback(b, "FixedUpdate");
            if (hold == 0 && b.gameObject.activeInHierarchy) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            b.awoken = true;
            Message(b, "Awake");
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Message(b, "OnEnable");
        }

        internal static void WakePending()
        {
            if (hold > 0) return;
            foreach (MonoBehaviour b in behaviours.ToList())
                if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) Wake(b);
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (hold > 0) return;
            var subtree = new List<GameObject>();
            void Walk(GameObject g) { subtree.Add(g); foreach (Transform t in g.transform.children) if (t.gameObject.self) Walk(t.gameObject); }
            Walk(go);
            foreach (GameObject g in subtree)
                foreach (MonoBehaviour b in g.Live.OfType<MonoBehaviour>().ToList())
                {
                    if (b.destroyed || g.activeInHierarchy != active) continue;
                    if (active && !b.awoken) Wake(b);
                    else if (active && b.enabled) Message(b, "OnEnable");
                    else if (!active)
                    {
                        StopCoroutines(b);
                        if (b.awoken && b.enabled) Message(b, "OnDisable");
                    }
                }
        }

        internal static void EnabledChanged(Behaviour c)
        {
            if (hold == 0 && c is MonoBehaviour b && b.awoken && b.gameObject.activeInHierarchy)
                Message(b, b.enabled ? "OnEnable" : "OnDisable");
        }

        internal static void StopCoroutines(MonoBehaviour b) { foreach (Coroutine c in coroutines) if (c.owner == b) c.done = true; }

        internal static void Advance(Coroutine c)
        {
            c.waitFor = null; c.waitOp = null; c.resumeAt = 0;
            while (!c.done)
            {
                if (c.owner.destroyed || c.stack.Count == 0) { c.done = true; break; }
                IEnumerator e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); c.done = true; break; }
                if (!more) { c.stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
                c.frame = Time.frameCount;
                if (y is WaitForSeconds w) c.resumeAt = now + w.seconds;
                else if (y is Coroutine other) c.waitFor = other;
                else if (y is AsyncOperation op) c.waitOp = op;
                // Every other yielded value, null included, waits for a later Step. In Unity, a
                // WaitForEndOfFrame resumes at the end of the same frame, and a WaitForFixedUpdate
                // resumes after the next physics step.
                return;
            }
        }

        internal static void ScheduleDestroy(Object obj, float t) { destroys.Add(new Pending(obj, null, t)); }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                void Walk(GameObject g) { all.Add(g); foreach (Transform t in g.transform.children) Walk(t.gameObject); }
                Walk(go);
                foreach (GameObject g in all) foreach (Component c in g.Live.ToList()) Unload(c);
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.parentT?.children.Remove(go.transform);
                go.transform.parentT = null;
                behaviours.RemoveAll(b => b.destroyed);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (obj is Component c)
            {
                Unload(c);
                c.destroyed = true;
                c.go.components.Remove(c);
                if (c is MonoBehaviour b) behaviours.Remove(b);
            }
            else obj.destroyed = true;
        }

        static void Unload(Component c)
        {
            if (!(c is MonoBehaviour b) || !b.awoken || b.destroyed) return;
            StopCoroutines(b);
            if (b.enabled && b.gameObject.activeInHierarchy) Message(b, "OnDisable");
            Message(b, "OnDestroy");
        }

        internal static void Quit()
        {
            quitCancelled = false;
            foreach (MonoBehaviour b in behaviours.ToList())
                if (b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) Message(b, "OnApplicationQuit");
            QuitRequested = !quitCancelled;
        }

        internal static void LoadSceneAsync(string name, AsyncOperation op) { sceneName = name; sceneOp = op; }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject g in objects.ToList())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (Component c in g.Live) if (type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---- messages by name ----
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, bool oneParam)
        {
            if (methods.TryGetValue((type, name, oneParam), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && (m.GetParameters().Length == 0 || oneParam && m.GetParameters().Length == 1));
            return methods[(type, name, oneParam)] = found;
        }

        static Action Callback(MonoBehaviour b, string name)
        {
            MethodInfo m = FindMethod(b.GetType(), name, false);
            return m == null || m.ReturnType != typeof(void) || m.GetParameters().Length > 0 ? null : (Action)Delegate.CreateDelegate(typeof(Action), b, m);
        }

        static void Run(Action callback)
        {
            try { callback(); }
            catch (Exception ex) { Debug.LogException(ex); }
        }

        static object Message(MonoBehaviour b, string name)
        {
            MethodInfo m = FindMethod(b.GetType(), name, false);
            return m == null ? null : Call(b, m, null, name);
        }

        internal static object Call(object target, MethodInfo m, object[] args, string name = null)
        {
            if (m == null) { Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called."); return null; }
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            catch (ArgumentException ex) { Debug.LogException(ex); }
            return null;
        }

        // ---- blank scene objects ----
        internal static GameObject Blank(string name, Transform parent)
        {
            var g = new GameObject(name) { scene = true };
            g.transform.SetParent(parent, false);
            return g;
        }

        internal static Component SupplyBlank(GameObject go, Type type)
        {
            BlankInSceneAttribute attr = type.GetCustomAttribute<BlankInSceneAttribute>(true);
            if (attr == null || type.IsAbstract || go.destroyed) return null;
            var c = (Component)Activator.CreateInstance(type, true);
            c.blank = true;
            if (!attr.Enabled) ((Behaviour)c).enabled = false;
            // A blank of a base type (a UIWidget asked for before the UITexture) gives way to the more specific one.
            Component old = go.Live.FirstOrDefault(o => o.blank && type.IsSubclassOf(o.GetType()));
            if (old != null)
            {
                for (Type t = old.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(c, f.GetValue(old));
                old.destroyed = true;
                go.components[go.components.IndexOf(old)] = c;
                c.go = go;
                if (old is MonoBehaviour ob) behaviours.Remove(ob);
            }
            else go.Attach(c);
            Added(c);
            return c;
        }

        static bool Supplied(Type t) => t == typeof(GameObject) || t == typeof(Transform)
            || typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t.IsDefined(typeof(BlankInSceneAttribute), true);

        static Object BlankFor(Type t, string name, GameObject owner)
        {
            GameObject g = Blank(name, owner.transform);
            return t == typeof(GameObject) ? g : t == typeof(Transform) ? (Object)g.transform : g.GetComponent(t);
        }

        public static void FillBlankFields()
        {
            foreach (MonoBehaviour b in behaviours.ToList())
            {
                if (b.destroyed || !b.gameObject.scene || b.blank) continue;
                for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!Cloner.Serialized(f)) continue;
                        object v = f.GetValue(b);
                        Type ft = f.FieldType;
                        bool shown = !f.IsDefined(typeof(HideInInspector));
                        if (ft == typeof(string) && v == null) f.SetValue(b, "");
                        else if (ft == typeof(Events.UnityEvent) && v == null) f.SetValue(b, new Events.UnityEvent());
                        else if (shown && Supplied(ft) && (Object)v == null) f.SetValue(b, BlankFor(ft, f.Name, b.gameObject));
                        else if (shown && ft.IsArray && ft.GetArrayRank() == 1 && Supplied(ft.GetElementType()))
                        {
                            var a = (Array)v;
                            if (a == null)
                            {
                                ArrayLengths.TryGetValue(t.Name + "." + f.Name, out int n);
                                f.SetValue(b, a = Array.CreateInstance(ft.GetElementType(), n));
                            }
                            for (int i = 0; i < a.Length; i++)
                                if ((Object)a.GetValue(i) == null) a.SetValue(BlankFor(ft.GetElementType(), f.Name + "[" + i + "]", b.gameObject), i);
                        }
                    }
            }
        }
    }
}
