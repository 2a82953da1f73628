// Stands in for the Unity player loop. Not Unity API: the start (host/), the tests and the other stand-ins drive
// the game through this class - scene registry and loading, frame steps in Unity's order, the life-cycle
// messages (found by reflection, private ones too), coroutines, invokes, destruction and Instantiate's cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class SceneDef { public int index; public string name; public Action build; }
        sealed class PendingLoad { public SceneDef def; public AsyncOperation op; }
        internal sealed class InvokeEntry { public MonoBehaviour owner; public string method; public double due; public float rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();       // live, creation order
        internal static readonly List<Component> components = new List<Component>();     // live, creation order
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
        static readonly List<SceneDef> scenes = new List<SceneDef>();
        static readonly List<PendingLoad> loads = new List<PendingLoad>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static double fixedAccumulator;
        /// <summary>
        /// Every Step advances the clock by exactly this 1/60 s, unlike Unity, whose frames take
        /// real, varying time.
        /// </summary>
        const double FrameTime = 1.0 / 60;

        /// <summary>
        /// Quit only sets this flag and nothing here stops the frames, whereas Unity ends the
        /// player.
        /// </summary>
        public static bool QuitRequested { get; internal set; }
        public static string ActiveSceneName { get; private set; }
        public static int ActiveSceneIndex { get; private set; } = -1;

        public static IEnumerable<GameObject> Roots => objects.Where(g => g.transform.parentT == null).ToList();
        public static IEnumerable<T> AllComponents<T>() =>
            components.Where(c => c is T && !c.destroyed && c.go.activeInHierarchy).Cast<T>().ToList();

        public static void RegisterResource(string path, Object obj) => Resources.registered[path] = obj;

        // ---- scenes ----
        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            scenes.RemoveAll(s => buildIndex >= 0 && s.index == buildIndex || name != null && s.name == name);
            scenes.Add(new SceneDef { index = buildIndex, name = name, build = build });
        }

        internal static SceneDef FindScene(int index, string name)
        {
            SceneDef def = scenes.Find(s => name != null ? s.name == name : index >= 0 && s.index == index);
            if (def == null)
                Debug.LogError(name != null ? "Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"
                                            : "Cannot load scene: Invalid scene with build index: " + index);
            return def;
        }

        internal static void RequestLoad(SceneDef def, AsyncOperation op)
        {
            if (def == null) return;
            // A plain load replaces any earlier plain load still queued, so only the last one
            // requested before the next Step runs.
            if (op == null) loads.RemoveAll(l => l.op == null);
            loads.Add(new PendingLoad { def = def, op = op });
        }

        public static void LoadFirstScene()
        {
            SceneDef def = FindScene(0, null);
            if (def != null) LoadNow(def);
        }

        static void LoadNow(SceneDef def)
        {
            foreach (GameObject g in Roots) if (!g.keepOnLoad) DestroyNow(g);
            ActiveSceneName = def.name;
            ActiveSceneIndex = def.index;
            def.build();
        }

        // ---- frames ----
        public static void Run(float seconds)
        {
            // Steps whole frames, rounding up: 0.5 s gives 30 frames and 0.51 s gives 31; the 1e-6
            // keeps 1 s at 60 frames despite float error.
            for (int i = (int)Math.Ceiling(seconds / FrameTime - 1e-6); i > 0; i--) Step();
        }

        public static void Step()
        {
            // At most one queued scene load runs per Step, before time advances; an async load
            // waits until its operation allows activation.
            PendingLoad load = loads.Find(l => l.op == null || l.op.allowSceneActivation);
            if (load != null)
            {
                loads.Remove(load);
                LoadNow(load.def);
                if (load.op != null) { load.op.progress = 1f; load.op.isDone = true; }
            }

            Time.Advance(FrameTime);

            foreach (Component c in components.ToArray())
                if (!c.started && c.awoken && Live(c))
                {
                    c.started = true;
                    if (Call(c, "Start") is IEnumerator routine && c is MonoBehaviour mb) StartRoutine(mb, routine, null);
                }

            fixedAccumulator += FrameTime * Time.timeScale;
            // Fixed steps come from an accumulator of scaled frame time, not real time: with a
            // fixedDeltaTime of 0.02, six 1/60 s frames give five FixedUpdates (none on the first,
            // then one each), and the 1e-6 lets the sixth reach 0.02 exactly.
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6 && Time.fixedDeltaTime > 0)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Broadcast("FixedUpdate", true);
                Physics2D.Simulate(Time.fixedDeltaTime);
                Resume(typeof(WaitForFixedUpdate));
                Time.inFixedStep = false;
            }

            Broadcast("Update", true);
            Resume(null);
            RunInvokes();
            DG.Tweening.DOTween.Tick(Time.deltaTime, Time.unscaledDeltaTime);
            Broadcast("LateUpdate", true);
            Resume(typeof(WaitForEndOfFrame));
            FlushDestroyed();
            Input.EndFrame();
        }

        public static void Reset()
        {
            foreach (GameObject g in objects) g.destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            foreach (Coroutine c in coroutines) c.done = true;
            objects.Clear(); components.Clear(); coroutines.Clear(); invokes.Clear();
            destroyQueue.Clear(); scenes.Clear(); loads.Clear();
            Resources.registered.Clear(); Resources.placeholders.Clear();
            fixedAccumulator = 0;
            QuitRequested = false; ActiveSceneName = null; ActiveSceneIndex = -1;
            Time.Reset(); Input.Reset(); Random.InitState(0); PlayerPrefs.Forget();
            DG.Tweening.DOTween.Clear();
        }

        // ---- messages ----
        static bool IsEnabled(Component c) => !(c is Behaviour b) || b.enabledField;

        static bool Live(Component c) =>
            !c.destroyed && !c.pendingDestroy && !c.go.pendingDestroy && IsEnabled(c) && c.go.activeInHierarchy;

        internal static void Broadcast(string message, bool startedOnly = false)
        {
            foreach (Component c in components.ToArray())
                if ((!startedOnly || c.started) && Live(c)) Call(c, message);
        }

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name, argCount), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argCount) { found = m; break; }
            // Misses are cached as null too, so a type without the message is searched only once.
            return methods[(type, name, argCount)] = found;
        }

        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        static object Call(Component c, string message)
        {
            MethodInfo m = FindMethod(c.GetType(), message, 0);
            return m == null ? null : Invoke(m, c, null);
        }

        // SendMessage: a one-parameter method taking the value, else a parameterless one.
        internal static bool CallMessage(Component c, string name, object value)
        {
            MethodInfo m0 = FindMethod(c.GetType(), name, 0), m1 = FindMethod(c.GetType(), name, 1);
            Type p = m1?.GetParameters()[0].ParameterType;
            bool fits = m1 != null && (value == null ? !p.IsValueType : p.IsInstanceOfType(value));
            if (fits && (value != null || m0 == null)) Invoke(m1, c, new[] { value });
            else if (m0 != null) Invoke(m0, c, null);
            else return false;
            return true;
        }

        // ---- activation ----
        internal static void Wake(Component c)
        {
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (!c.destroyed && IsEnabled(c) && c.go.activeInHierarchy) SetEnabledState(c, true);
        }

        internal static void SetEnabledState(Component c, bool on)
        {
            if (c.enabledState == on) return;
            c.enabledState = on;
            Call(c, on ? "OnEnable" : "OnDisable");
        }

        internal static void HierarchyActiveChanged(GameObject g, bool active)
        {
            if (active) Activate(g); else Deactivate(g);
        }

        static void Activate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                // Stops early if an Awake or OnEnable has deactivated the object again.
                if (!g.activeInHierarchy) return;
                if (!c.destroyed) Wake(c);
            }
            foreach (Transform t in g.transform.children.ToArray())
                if (t.go.activeInHierarchy) Activate(t.go);
        }

        static void Deactivate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                SetEnabledState(c, false);
                if (c is MonoBehaviour mb) StopRoutines(mb, _ => true);
            }
            foreach (Transform t in g.transform.children.ToArray())
                if (t.go.activeSelf) Deactivate(t.go);
        }

        // ---- destruction ----
        internal static void KeepOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.go;
            if (g == null) return;
            if (g.transform.parentT != null) Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
            else g.keepOnLoad = true;
        }

        internal static void QueueDestroy(Object o, float t)
        {
            if (!o) return;
            if (t <= 0) MarkPending(o);
            // Even a zero delay waits for FlushDestroyed at the end of the Step; the pending marks
            // keep the object out of later messages meanwhile.
            destroyQueue.Add((o, Time.scaled + Math.Max(t, 0)));
        }

        static void MarkPending(Object o)
        {
            if (o is Component c) c.pendingDestroy = true;
            if (o is GameObject g)
            {
                g.pendingDestroy = true;
                foreach (Transform t in g.transform.children) MarkPending(t.go);
            }
        }

        static void FlushDestroyed()
        {
            while (true)
            {
                // Loops because an OnDestroy may queue further destroys that are already due.
                List<(Object obj, double due)> due = destroyQueue.FindAll(d => d.due <= Time.scaled + 1e-9);
                if (due.Count == 0) return;
                destroyQueue.RemoveAll(d => d.due <= Time.scaled + 1e-9);
                foreach ((Object obj, double _) in due) DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) Deactivate(g);
                TearDown(g);
                g.transform.parentT?.children.Remove(g.transform);
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c)
            {
                SetEnabledState(c, false);
                Kill(c);
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void TearDown(GameObject g)
        {
            foreach (Component c in g.components.ToArray()) Kill(c);
            foreach (Transform t in g.transform.children.ToArray()) TearDown(t.go);
            g.destroyed = true;
            objects.Remove(g);
        }

        static void Kill(Component c)
        {
            if (c.destroyed) return;
            if (c.awoken) Call(c, "OnDestroy");
            c.destroyed = true;
            components.Remove(c);
            if (c is MonoBehaviour mb)
            {
                StopRoutines(mb, _ => true);
                invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner.destroyed || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, root = routine, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopRoutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (ReferenceEquals(c.owner, owner) && which(c)) { c.done = true; coroutines.Remove(c); }
        }

        // Runs a coroutine until it yields something to wait for (nested routines run at once, as in Unity).
        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                if (c.stack.Count == 0) { c.done = true; coroutines.Remove(c); return; }
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; coroutines.Remove(c); return; }
                if (c.done) return;
                if (!more) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is Coroutine other && other.done) continue;
                c.waitFor = y;
                c.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w) c.resumeAt = Time.scaled + w.seconds;
                return;
            }
        }

        // kind: WaitForFixedUpdate, WaitForEndOfFrame, or null for the pass after Update.
        static void Resume(Type kind)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                object w = c.waitFor;
                bool ready;
                if (kind != null) ready = w != null && w.GetType() == kind;
                else if (w is WaitForFixedUpdate || w is WaitForEndOfFrame) ready = false;
                else if (w is Coroutine other) ready = other.done;
                else ready = Time.frameCount > c.yieldFrame && (w is WaitForSeconds ? Time.scaled >= c.resumeAt - 1e-9
                                                              : !(w is AsyncOperation op) || op.isDone);
                if (ready) Advance(c);
            }
        }

        // ---- invokes ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.scaled + time, rate = rate });

        static void RunInvokes()
        {
            foreach (InvokeEntry i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.scaled < i.due - 1e-9) continue;
                // A repeating invoke fires at most once per Step even when several periods have
                // passed, since its due time moves on by one rate each time.
                if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
                MethodInfo m = FindMethod(i.owner.GetType(), i.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else Invoke(m, i.owner, null);
            }
        }

        // ---- Instantiate ----
        static readonly HashSet<Type> coreTypes = new HashSet<Type>
            { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform), typeof(GameObject) };

        internal static T Clone<T>(T original, Transform parent, bool placed, Vector3 position, Quaternion rotation) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }

            List<(Component, Component)> pairs = new List<(Component, Component)>();
            GameObject root = CloneTree(src, null, map, pairs);
            root.name = src.name + "(Clone)";
            foreach ((Component from, Component to) in pairs)
            {
                CopyFields(from, to, map);
                if (from is Behaviour b) ((Behaviour)to).enabledField = b.enabledField;
            }
            Transform rt = root.transform;
            if (parent != null) rt.SetParentRaw(parent);
            if (placed) { rt.position = position; rt.rotation = rotation; }
            else if (parent == null) { rt.position = src.transform.position; rt.rotation = src.transform.rotation; }
            root.activeField = src.activeField;
            if (root.activeInHierarchy) Activate(root);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            GameObject g = new GameObject(src.name);
            g.activeField = parent != null && src.activeField;   // the root stays inactive until it is placed
            if (src.transform is RectTransform) g.AddComponent(typeof(RectTransform));
            g.layer = src.layer;
            g.tag = src.tag;
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.CopyLocal(src.transform);
            if (parent != null) g.transform.SetParentRaw(parent);
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform child in src.transform.children) CloneTree(child.go, g.transform, map, pairs);
            return g;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            // Copies every instance field, private and non-serialized ones included, unlike
            // Unity's Instantiate, which copies only serialized fields.
            for (Type t = from.GetType(); t != null && t != typeof(object) && !coreTypes.Contains(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, CopyValue(f.GetValue(from), f.GetValue(to), map));
        }

        // Objects of the cloned hierarchy are re-pointed, arrays, lists and [Serializable] / UnityEngine plain classes
        // are deep-copied, delegates bound to cloned objects are re-bound; any other object keeps the clone's own
        // (constructor-made) instance, else is shared.
        static object CopyValue(object v, object own, Dictionary<object, object> map)
        {
            if (v == null || v is string) return v;
            if (v is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (v is Delegate d) return Rebind(d, map);
            Type t = v.GetType();
            if (t.IsValueType)
            {
                if (t.IsPrimitive || t.IsEnum || !HasReferences(t)) return v;
                object boxed = RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, boxed, map);
                return boxed;
            }
            if (map.TryGetValue(v, out object done)) return done;
            if (v is Array a && a.Rank == 1)
            {
                Array b = (Array)a.Clone();
                map[v] = b;
                for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), null, map), i);
                return b;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                map[v] = list;
                foreach (object e in (IList)v) list.Add(CopyValue(e, null, map));
                return list;
            }
            string ns = t.Namespace ?? "";
            if (t.IsDefined(typeof(SerializableAttribute), false) && !ns.StartsWith("System") || ns.StartsWith("UnityEngine"))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(t);
                map[v] = copy;
                CopyFields(v, copy, map);
                return copy;
            }
            return own ?? v;
        }

        static readonly Dictionary<Type, bool> structRefs = new Dictionary<Type, bool>();
        static bool HasReferences(Type t)
        {
            if (structRefs.TryGetValue(t, out bool has)) return has;
            structRefs[t] = false;
            has = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                   .Any(f => !f.FieldType.IsValueType || !f.FieldType.IsPrimitive && !f.FieldType.IsEnum && HasReferences(f.FieldType));
            return structRefs[t] = has;
        }

        static Delegate Rebind(Delegate d, Dictionary<object, object> map)
        {
            Delegate[] list = d.GetInvocationList();
            if (list.Length > 1) return Delegate.Combine(Array.ConvertAll(list, x => Rebind(x, map)));
            return d.Target is Object o && map.TryGetValue(o, out object c) ? Delegate.CreateDelegate(d.GetType(), c, d.Method) : d;
        }
    }
}
