// Stand-in for the Unity engine (UnityEngine): Time and EngineLoop, the stand-in's own frame driver (messages, coroutines, Invoke, Destroy, Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly this long; in Unity deltaTime is the measured length of the
        /// last frame and varies.
        /// </summary>
        public const float FrameLength = 1f / 30f;
        internal static double timeD;
        internal static double unscaledD;

        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float time { get { return (float)timeD; } }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = FrameLength;
            deltaTime = FrameLength * timeScale;
            unscaledD += FrameLength;
            timeD += deltaTime;
        }

        internal static void Reset()
        {
            timeD = 0;
            unscaledD = 0;
            frameCount = 0;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            timeScale = 1f;
        }
    }

    public static class EngineLoop
    {
        const double Eps = 1e-6;

        sealed class Messages
        {
            public MethodInfo Awake, Start, Update, LateUpdate, FixedUpdate, OnEnable, OnDisable, OnDestroy;
        }

        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public double time;
            public double repeat;
            public bool cancelled;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<Type, Messages> messageCache = new Dictionary<Type, Messages>();
        static readonly Dictionary<(Type, string), List<MethodInfo>> namedCache = new Dictionary<(Type, string), List<MethodInfo>>();

        // Scenes asked for through SceneManager, in order ("LoadScene 2", "LoadSceneAsync 1", "UnloadScene Map"...).
        public static readonly List<string> SceneLog = new List<string>();

        // The content the host adds, by Resources path or asset name (Resources also reads the shipped text tables).
        public static readonly Dictionary<string, Object> Content = new Dictionary<string, Object>();

        internal static Object FindContent(string name)
        {
            Object found;
            return name != null && Content.TryGetValue(name, out found) ? found : null;
        }

        // One frame: Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, end-of-frame coroutines, Destroy.
        public static void Step()
        {
            Time.Advance();
            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour mb in all)
            {
                if (mb.live && !mb.started && !mb.destroyed)
                {
                    mb.started = true;
                    Call(mb, Cache(mb).Start);
                }
            }
            // FixedUpdate runs exactly once per frame here, with that frame's deltaTime; Unity
            // calls it on its own fixed timestep, zero or several times a frame, before Update.
            Each(all, m => m.FixedUpdate);
            Each(all, m => m.Update);
            RunInvokes();
            RunCoroutines(false);
            Each(all, m => m.LateUpdate);
            RunCoroutines(true);
            RunDestroys();
            objects.RemoveAll(g => g.destroyed);
            Input.keyUp = KeyCode.None;
        }

        // Releases a key of the device: Input.GetKeyUp reports it during the next frame.
        public static void ReleaseKey(KeyCode key)
        {
            Input.keyUp = key;
        }

        // Runs frames until `seconds` of simulated (unscaled) time have passed.
        public static void Run(float seconds)
        {
            double end = Time.unscaledD + seconds;
            while (Time.unscaledD < end - Eps)
            {
                Step();
            }
        }

        // Destroys every object and clears coroutines, Invoke, PlayerPrefs, the scene log, a released key and the time.
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
            {
                if (!g.destroyed && g.transform.parent == null)
                {
                    DestroyNow(g);
                }
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            SceneLog.Clear();
            Content.Clear();
            PlayerPrefs.DeleteAll();
            WWW.AbortAll();
            Input.keyUp = KeyCode.None;
            Time.Reset();
        }

        internal static void Register(GameObject g)
        {
            objects.Add(g);
        }

        internal static List<GameObject> LiveObjects()
        {
            return objects.FindAll(g => !g.destroyed);
        }

        // Active objects only, as Unity's FindObjectOfType / FindObjectsOfType.
        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (GameObject g in objects.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(g))
                {
                    yield return g;
                }
                foreach (Component c in g.components.ToArray())
                {
                    if (!c.destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in g.components)
                {
                    if (c is MonoBehaviour mb && mb.live)
                    {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }

        static void Each(List<MonoBehaviour> all, Func<Messages, MethodInfo> pick)
        {
            foreach (MonoBehaviour mb in all)
            {
                if (mb.live && mb.started && !mb.destroyed)
                {
                    MethodInfo m = pick(Cache(mb));
                    if (m != null)
                    {
                        Call(mb, m);
                    }
                }
            }
        }

        static Messages Cache(MonoBehaviour mb)
        {
            Type t = mb.GetType();
            if (!messageCache.TryGetValue(t, out Messages m))
            {
                m = new Messages
                {
                    Awake = FindMethod(t, "Awake"),
                    Start = FindMethod(t, "Start"),
                    Update = FindMethod(t, "Update"),
                    LateUpdate = FindMethod(t, "LateUpdate"),
                    FixedUpdate = FindMethod(t, "FixedUpdate"),
                    OnEnable = FindMethod(t, "OnEnable"),
                    OnDisable = FindMethod(t, "OnDisable"),
                    OnDestroy = FindMethod(t, "OnDestroy")
                };
                messageCache[t] = m;
            }
            return m;
        }

        static MethodInfo FindMethod(Type t, string name)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    return m;
                }
            }
            return null;
        }

        // Calls a message; a returned IEnumerator runs as a coroutine; an exception is logged and the loop goes on.
        static void Call(MonoBehaviour mb, MethodInfo m, params object[] args)
        {
            if (m == null)
            {
                return;
            }
            object result;
            try
            {
                result = m.Invoke(mb, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException ex)
            {
                LogException(ex.InnerException ?? ex);
                return;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return;
            }
            if (result is IEnumerator routine)
            {
                StartCoroutine(mb, routine, null);
            }
        }

        internal static void LogException(Exception ex)
        {
            string trace = ex.StackTrace ?? "";
            string[] lines = trace.Split('\n');
            // Only the top four lines of the stack trace are logged; Unity logs an uncaught
            // exception with its whole trace.
            string top = string.Join("\n", lines, 0, Math.Min(4, lines.Length)).TrimEnd();
            Debug.LogError(ex.GetType().Name + ": " + ex.Message + "\n" + top);
        }

        // Brings Awake / OnEnable / OnDisable of one behaviour in line with its object's state.
        internal static void Refresh(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.go == null)
            {
                return;
            }
            if (!mb.go.activeInHierarchy)
            {
                if (mb.live)
                {
                    mb.live = false;
                    Call(mb, Cache(mb).OnDisable);
                }
                StopCoroutines(mb, co => true);
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, Cache(mb).Awake);
            }
            bool should = mb.enabled && !mb.destroyed && mb.go.activeInHierarchy;
            if (should && !mb.live)
            {
                mb.live = true;
                Call(mb, Cache(mb).OnEnable);
            }
            else if (!should && mb.live)
            {
                mb.live = false;
                Call(mb, Cache(mb).OnDisable);
            }
        }

        internal static void RefreshHierarchy(GameObject g)
        {
            if (g.destroyed)
            {
                return;
            }
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Refresh(mb);
                }
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                RefreshHierarchy(child.gameObject);
            }
        }

        static List<MethodInfo> Named(Type t, string name)
        {
            if (!namedCache.TryGetValue((t, name), out List<MethodInfo> list))
            {
                list = new List<MethodInfo>();
                for (Type b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
                {
                    foreach (MethodInfo m in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                        {
                            list.Add(m);
                        }
                    }
                }
                namedCache[(t, name)] = list;
            }
            return list;
        }

        static MethodInfo PickMethod(MonoBehaviour mb, string name, object value, out object[] args)
        {
            MethodInfo zero = null;
            MethodInfo one = null;
            foreach (MethodInfo m in Named(mb.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                {
                    zero = zero ?? m;
                }
                else if (one == null && (value == null || ps[0].ParameterType.IsInstanceOfType(value)))
                {
                    one = m;
                }
            }
            MethodInfo pick = value != null ? one ?? zero : zero ?? one;
            args = new object[0];
            if (pick != null && pick.GetParameters().Length == 1)
            {
                Type pt = pick.GetParameters()[0].ParameterType;
                args = new object[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            return pick;
        }

        // SendMessage to one behaviour; false when it has no such method.
        internal static bool CallMessage(MonoBehaviour mb, string name, object value)
        {
            if (!mb.go.activeInHierarchy)
            {
                return false;
            }
            MethodInfo m = PickMethod(mb, name, value, out object[] args);
            if (m == null)
            {
                return false;
            }
            Call(mb, m, args);
            return true;
        }

        internal static IEnumerator CallForRoutine(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = PickMethod(mb, name, value, out object[] args);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                return null;
            }
            try
            {
                return (IEnumerator)m.Invoke(mb, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException ex)
            {
                LogException(ex.InnerException ?? ex);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (mb.go == null || !mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = mb, routine = routine, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        // Runs the coroutine up to its next waiting yield; a yielded IEnumerator runs as a sub-coroutine.
        static void Advance(Coroutine co)
        {
            while (co.stack.Count > 0 && !co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    co.done = true;
                    return;
                }
                if (co.done)
                {
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator sub)
                {
                    co.stack.Push(sub);
                    continue;
                }
                co.waitFor = y;
                co.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w)
                {
                    co.waitUntil = Time.timeD + w.seconds;
                }
                return;
            }
            co.done = true;
        }

        static bool Ready(Coroutine co)
        {
            object y = co.waitFor;
            if (y is WaitForSeconds)
            {
                return Time.timeD >= co.waitUntil - Eps;
            }
            if (y is Coroutine other)
            {
                return other.done;
            }
            if (y is WWW www)
            {
                www.WaitUntilDone();
                return co.yieldFrame < Time.frameCount;
            }
            if (y is AsyncOperation op)
            {
                return op.isDone && co.yieldFrame < Time.frameCount;
            }
            if (y is WaitForEndOfFrame)
            {
                return true;
            }
            return co.yieldFrame < Time.frameCount;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || endOfFrame != co.waitFor is WaitForEndOfFrame)
                {
                    continue;
                }
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy)
                {
                    co.done = true;
                    continue;
                }
                if (Ready(co))
                {
                    Advance(co);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == (object)mb && match(co))
                {
                    co.done = true;
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = mb, method = method, time = Time.timeD + time, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour mb, string method)
        {
            foreach (InvokeEntry e in invokes)
            {
                if (e.owner == (object)mb && (method == null || e.method == method))
                {
                    e.cancelled = true;
                }
            }
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.cancelled || e.owner.destroyed)
                {
                    e.cancelled = true;
                    continue;
                }
                if (Time.timeD < e.time - Eps)
                {
                    continue;
                }
                // A repeat of zero or less turns the entry into a one-off call; Unity's
                // InvokeRepeating throws for so small a repeat rate.
                if (e.repeat > 0)
                {
                    e.time += e.repeat;
                }
                else
                {
                    e.cancelled = true;
                }
                MethodInfo m = PickMethod(e.owner, e.method, null, out object[] args);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                    continue;
                }
                Call(e.owner, m, args);
            }
            invokes.RemoveAll(e => e.cancelled);
        }

        internal static void ScheduleDestroy(Object obj, double time)
        {
            pendingDestroy.Add(new KeyValuePair<Object, double>(obj, time));
        }

        static void RunDestroys()
        {
            KeyValuePair<Object, double>[] due = pendingDestroy.FindAll(p => p.Value <= Time.timeD + Eps).ToArray();
            pendingDestroy.RemoveAll(p => p.Value <= Time.timeD + Eps);
            foreach (KeyValuePair<Object, double> p in due)
            {
                DestroyNow(p.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed || obj.dying)
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            obj.dying = true;
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in g.components.ToArray())
                {
                    DestroyComponent(c);
                }
                g.transform.parentT?.children.Remove(g.transform);
                g.transform.parentT = null;
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.go?.components.Remove(c);
            }
            obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.live)
                {
                    mb.live = false;
                    Call(mb, Cache(mb).OnDisable);
                }
                if (mb.awoken)
                {
                    Call(mb, Cache(mb).OnDestroy);
                }
                StopCoroutines(mb, co => true);
                CancelInvokes(mb, null);
            }
            c.destroyed = true;
        }

        // Instantiate: a root copy at the original's world place; copies a GameObject with its children and components (fields that point inside the copied tree are remapped).
        internal static Object Clone(Object original)
        {
            GameObject root = original as GameObject ?? (original as Component)?.gameObject;
            if (root == null)
            {
                Object asset = original.ShallowCopy();
                asset.name = original.name + "(Clone)";
                return asset;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(root, map);
            copy.name = root.name + "(Clone)";
            foreach (object o in new List<object>(map.Values))
            {
                if (o is Component c && !(c is Transform))
                {
                    Remap(c, map);
                }
            }
            copy.transform.localPosition = root.transform.position;
            copy.transform.localRotation = root.transform.rotation;
            RefreshHierarchy(copy);
            return original is Component ? (Object)map[original] : copy;
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.name);
            g.SetActiveRaw(src.activeSelf);
            g.layer = src.layer;
            g.tag = src.tag;
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                // The copy keeps every field's value, private and NonSerialized ones included;
                // Unity copies only serialized fields, so the others start at their initial values
                // in the clone.
                Component cc = (Component)c.ShallowCopy();
                cc.go = g;
                cc.destroyed = false;
                cc.dying = false;
                (cc as MonoBehaviour)?.ResetEngineState();
                g.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in src.transform.children)
            {
                if (child.destroyed)
                {
                    continue;
                }
                GameObject cg = CopyTree(child.gameObject, map);
                cg.transform.parentT = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        // Unity copies the [Serializable] groups a component holds (and arrays of them) with the
        // component, so the copy's group points at the copy's objects.
        static bool IsGroup(object v)
        {
            Type t = v.GetType();
            return !(v is Object) && !(v is Delegate) && t.IsClass && !t.IsArray && t.IsSerializable && t.Assembly != typeof(object).Assembly;
        }

        static object CopyGroup(object v, Dictionary<object, object> map)
        {
            if (!map.TryGetValue(v, out object copy))
            {
                copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
                map[v] = copy;
                Remap(copy, map);
            }
            return copy;
        }

        // Fields pointing into the copied tree point at the copy; arrays and lists are copied (as Unity's serializer does).
        static void Remap(object c, Dictionary<object, object> map)
        {
            for (Type t = c.GetType(); t != null && Array.IndexOf(engineBases, t) < 0; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v == null)
                    {
                        continue;
                    }
                    if (v is Object && map.TryGetValue(v, out object n))
                    {
                        f.SetValue(c, n);
                    }
                    else if (IsGroup(v))
                    {
                        f.SetValue(c, CopyGroup(v, map));
                    }
                    else if (v is Array arr && arr.Rank == 1)
                    {
                        Array a = (Array)arr.Clone();
                        for (int i = 0; i < a.Length; i++)
                        {
                            object e = a.GetValue(i);
                            if (e is Object && map.TryGetValue(e, out object ne))
                            {
                                a.SetValue(ne, i);
                            }
                            else if (e != null && IsGroup(e))
                            {
                                a.SetValue(CopyGroup(e, map), i);
                            }
                        }
                        f.SetValue(c, a);
                    }
                    else if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                    {
                        IList l = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in list)
                        {
                            l.Add(e is Object && map.TryGetValue(e, out object ne) ? ne : e);
                        }
                        f.SetValue(c, l);
                    }
                }
            }
        }
    }
}
