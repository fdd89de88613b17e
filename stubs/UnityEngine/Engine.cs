// Stand-in for the Unity engine: the player loop. It keeps the live objects, builds scenes from the table the
// host fills, runs Awake/OnEnable/Start/FixedUpdate/Update/LateUpdate/OnGUI, invokes and coroutines in a fixed
// step of game time, destroys at the end of the frame, and makes blank placeholders for content not written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The scene table: each scene's builder, called when the scene loads.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>The host's prefabs by Resources path: each builds the prefab's objects.</summary>
        public static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        /// <summary>Exceptions thrown by the scripts' callbacks (Unity logs them and goes on).</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        public static string sceneName { get; private set; } = "";
        /// <summary>Set by a scene's builder: runs once the scene's objects are awake, before their Start (Unity's
        /// sceneLoaded).</summary>
        public static Action sceneLoaded;

        internal static float levelLoadTime;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<Component> pending = new List<Component>();
        static readonly HashSet<MonoBehaviour> invokers = new HashSet<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> delayedDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        static int buildDepth, templateDepth;
        static float fixedTime;
        static string pendingScene;
        static AsyncOperation pendingOperation;

        internal static bool BuildingTemplate { get { return templateDepth > 0; } }

        public class Invocation { public string method; public float due; public float repeat; }

        class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object waiting;
            public float wakeAt;
            public int lastFrame;
            public Coroutine handle = new Coroutine();
        }

        /// <summary>A fresh start: drops every object without callbacks and resets time, prefs and caches.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            foreach (GameObject go in templates.Values) go.destroyed = true;
            objects.Clear(); components.Clear(); pending.Clear(); invokers.Clear(); routines.Clear();
            destroyQueue.Clear(); delayedDestroys.Clear(); templates.Clear(); errors.Clear();
            buildDepth = templateDepth = 0;
            pendingScene = null; pendingOperation = null; sceneName = ""; sceneLoaded = null;
            Time.timeScale = 1f; Time.time = 0f; Time.unscaledTime = 0f; Time.frameCount = 0; fixedTime = 0f; levelLoadTime = 0f;
            Random.seed = 0;
            PlayerPrefs.Forget();
            Resources.Forget();
            Application.openedURLs.Clear();
        }

        /// <summary>Ends the current scene and builds the named one now.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad) DestroyNow(go);
            sceneName = name;
            levelLoadTime = Time.time;
            Action builder;
            // Unity refuses a scene that is not in the build and keeps the current one; here the
            // old scene's root objects are already destroyed and sceneName already names the
            // missing scene when this returns.
            if (!scenes.TryGetValue(name, out builder)) { Console.Error.WriteLine("[engine] no scene named " + name); return; }
            BeginBuild();
            try { builder(); } finally { EndBuild(true); }
            Action loaded = sceneLoaded;
            sceneLoaded = null;
            if (loaded != null) loaded();
        }

        internal static void RequestScene(string name, AsyncOperation operation)
        {
            pendingScene = name;
            pendingOperation = operation;
        }

        /// <summary>Runs that much game time, a frame at a time.</summary>
        public static void Run(float seconds)
        {
            // Frames advance by a fixed step of game time, not by real time as in Unity, so 1
            // second at a step of 1/60 runs 60 frames, and 0.005 s rounds to 0 frames but still
            // runs one.
            int frames = Math.Max(1, (int)Math.Round(seconds / Time.step));
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            Time.unscaledTime += Time.step;
            foreach (MonoBehaviour mb in Live())
                if (!mb.started) { mb.started = true; StartBehaviour(mb); }
            Time.inFixedStep = true;
            for (fixedTime += Time.step * Time.timeScale; fixedTime >= Time.fixedDeltaTime - 1e-5f; fixedTime -= Time.fixedDeltaTime)
                CallAll("FixedUpdate");
            Time.inFixedStep = false;
            CallAll("Update");
            RunInvokes();
            RunRoutines(false);
            CallAll("LateUpdate");
            CallAll("OnGUI");
            RunRoutines(true);
            foreach (var d in delayedDestroys.ToArray())
                if (d.Value <= Time.time) { delayedDestroys.Remove(d); destroyQueue.Add(d.Key); }
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            if (pendingScene != null && (pendingOperation == null || pendingOperation.allowSceneActivation))
            {
                string name = pendingScene;
                AsyncOperation operation = pendingOperation;
                pendingScene = null; pendingOperation = null;
                LoadScene(name);
                if (operation != null) operation.isDone = true;
            }
        }

        /// <summary>The physics engine's report that two objects touched: trigger or collision, as their colliders say.</summary>
        public static void Contact(GameObject a, GameObject b, string phase)
        {
            // Unity reports contacts only between objects that both have a Collider2D, at least
            // one with a Rigidbody2D; this takes any pair it is given and passes a null collider
            // for an object that has none.
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            bool trigger = (ca != null && ca.isTrigger) || (cb != null && cb.isTrigger);
            if (trigger)
            {
                SendTo(a, "OnTrigger" + phase + "2D", cb);
                SendTo(b, "OnTrigger" + phase + "2D", ca);
            }
            else
            {
                SendTo(a, "OnCollision" + phase + "2D", new Collision2D(b));
                SendTo(b, "OnCollision" + phase + "2D", new Collision2D(a));
            }
        }

        /// <summary>The device sends the application to the background (true) or brings it back (false).</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().Where(m => m.awoken && !m.destroyed).ToArray())
                CallMethod(mb, "OnApplicationPause", paused);
        }

        public static void ApplicationQuit()
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().Where(m => m.awoken && !m.destroyed).ToArray())
                CallMethod(mb, "OnApplicationQuit", null);
        }

        static void SendTo(GameObject go, string message, object arg)
        {
            if (!go.destroyed && go.activeInHierarchy) go.SendMessage(message, arg);
        }

        // ---- objects and components

        internal static void Register(GameObject go)
        {
            if (go.isTemplate) return;
            objects.Add(go);
            components.Add(go.transform);
        }
        internal static GameObject[] LiveObjects() { return objects.Where(g => !g.destroyed).ToArray(); }
        internal static Component[] LiveComponents() { return components.Where(c => !c.destroyed).ToArray(); }

        static MonoBehaviour[] Live()
        {
            return components.OfType<MonoBehaviour>().Where(m => m.awoken && !m.destroyed && m.isActiveAndEnabled).ToArray();
        }

        internal static void Added(Component c)
        {
            if (!c.owner.isTemplate) components.Add(c);
            if (buildDepth > 0) pending.Add(c);
            else Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.awoken || c.destroyed || c.owner.isTemplate || !c.owner.activeInHierarchy) return;
            c.awoken = true;
            Call(c, "Awake");
            if (c is Behaviour b && b.isActiveAndEnabled && !c.destroyed) Call(c, "OnEnable");
        }

        static void BeginBuild() { buildDepth++; }

        static void EndBuild(bool fill)
        {
            if (--buildDepth > 0) return;
            var built = pending.ToArray();
            pending.Clear();
            if (fill) foreach (Component c in built) FillSerialized(c);
            foreach (Component c in built) Wake(c);
        }

        internal static List<Behaviour> LiveBehavioursUnder(GameObject go)
        {
            return go.GetComponentsInChildren<Behaviour>(true).Where(b => b.awoken && b.isActiveAndEnabled).ToList();
        }

        internal static void ActivityChanged(GameObject go, List<Behaviour> wasLive)
        {
            if (buildDepth > 0) return;
            foreach (Component c in go.GetComponentsInChildren<Component>(true))
            {
                if (c.destroyed) continue;
                if (!c.awoken) { Wake(c); continue; }
                if (!(c is Behaviour b)) continue;
                bool live = b.isActiveAndEnabled;
                if (wasLive.Contains(b) && !live)
                {
                    Call(b, "OnDisable");
                    routines.RemoveAll(r => r.owner == b);
                }
                else if (!wasLive.Contains(b) && live) Call(b, "OnEnable");
            }
        }

        internal static GameObject Placeholder(string name, Transform parent)
        {
            GameObject go = new GameObject(name);
            go.isPlaceholder = true;
            if (parent != null && parent.gameObject.isTemplate && !go.isTemplate) { go.isTemplate = true; objects.Remove(go); components.Remove(go.transform); }
            if (parent != null) go.transform.parent = parent;
            return go;
        }

        /// <summary>Serialized fields a scene or prefab left empty: strings "", empty arrays and lists, placeholders for objects.</summary>
        static void FillSerialized(Component c)
        {
            if (c.destroyed) return;
            for (Type t = c.GetType(); t != null && IsScriptType(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic && !f.IsNotSerialized) || f.GetCustomAttributes().Any(a => a.GetType().Name == "SerializeField");
                    if (!serialized || f.IsInitOnly || f.GetValue(c) != null) continue;
                    Type ft = f.FieldType;
                    bool hidden = f.GetCustomAttributes().Any(a => a.GetType().Name == "HideInInspector");
                    // Strings, arrays and lists are filled as Unity's serializer fills them;
                    // object and component fields, which Unity leaves null when unassigned, get a
                    // blank placeholder child of the component's object instead, unless the field
                    // is HideInInspector.
                    if (ft == typeof(string)) f.SetValue(c, "");
                    else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                    else if (hidden) continue;
                    else if (ft == typeof(GameObject)) f.SetValue(c, Placeholder(f.Name, c.transform));
                    else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !IsScriptType(ft) && ft != typeof(Transform))
                        f.SetValue(c, Placeholder(f.Name, c.transform).AddComponent(ft));
                    else if (ft == typeof(Transform)) f.SetValue(c, Placeholder(f.Name, c.transform).transform);
                }
            }
        }

        static bool IsScriptType(Type t)
        {
            return t.Assembly != typeof(Engine).Assembly && t.Assembly.GetName().Name != "Plugins";
        }

        internal static GameObject Template(string path)
        {
            GameObject root;
            if (templates.TryGetValue(path, out root) && !root.destroyed) return root;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            templateDepth++;
            BeginBuild();
            try
            {
                Func<GameObject> factory;
                // A path the host gave no prefab for still yields an object: a blank placeholder
                // named after the last path segment, so "UI/Popup" gives an object named "Popup".
                root = prefabs.TryGetValue(path, out factory) ? factory() : Placeholder(name, null);
            }
            finally { EndBuild(true); templateDepth--; }
            root.name = name;
            templates[path] = root;
            return root;
        }

        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            BeginBuild();
            GameObject root;
            try
            {
                root = CopyTree(source, map);
                root.name = source.name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
            }
            finally { EndBuild(false); }
            return original is GameObject ? root : map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag; go.layer = source.layer;
            go.activeSelfFlag = source.activeSelfFlag; go.isPlaceholder = source.isPlaceholder;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)c.ShallowCopy();
                copy.owner = go; copy.awoken = false;
                if (copy is MonoBehaviour mb) { mb.started = false; mb.invokes = new List<Invocation>(); }
                go.components.Add(copy);
                map[c] = copy;
                Added(copy);
            }
            foreach (Transform child in source.transform.children.ToArray())
                CopyTree(child.gameObject, map).transform.parent = go.transform;
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) f.SetValue(c, Mapped(f.GetValue(c), map));
        }

        /// <summary>A copied field's value pointed at the copy, as Unity's Instantiate does: an object of the copied
        /// hierarchy, the elements of an array or list, and the references inside a plain serializable object (the
        /// target of an NGUI EventDelegate).</summary>
        static object Mapped(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Mapped(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object e in list) copy.Add(Mapped(e, map));
                return copy;
            }
            if (value == null || !value.GetType().IsSerializable || value.GetType().Assembly == typeof(object).Assembly) return value;
            object clone = null;
            for (Type t = value.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(value) is Object field && map.TryGetValue(field, out Object mapped))
                        f.SetValue(clone = clone ?? MemberwiseClone.Invoke(value, null), mapped);
            return clone ?? value;
        }

        static readonly MethodInfo MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        // ---- destruction

        internal static void Destroy(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null)) return;
            if (delay > 0f) delayedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
            else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                if (obj is Component c && !(c is Transform))
                {
                    EndComponent(c);
                    c.owner.components.Remove(c);
                }
                obj.destroyed = true;
                return;
            }
            Component[] all = go.GetComponentsInChildren<Component>(true);
            foreach (Component c in all)
                if (c is Behaviour b && b.awoken && b.isActiveAndEnabled) Call(b, "OnDisable");
            foreach (Component c in all) EndComponent(c);
            foreach (Component c in all) if (c is Transform t) t.gameObject.destroyed = true;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            objects.RemoveAll(g => g.destroyed);
        }

        static void EndComponent(Component c)
        {
            if (c.destroyed) return;
            if (c.awoken && c is MonoBehaviour) Call(c, "OnDestroy");
            c.destroyed = true;
            components.Remove(c);
            if (c is MonoBehaviour mb) { invokers.Remove(mb); routines.RemoveAll(r => r.owner == mb); }
        }

        // ---- calls by name

        internal static void Call(Component c, string name) { CallMethod(c, name, null); }

        static void StartBehaviour(MonoBehaviour mb)
        {
            if (CallMethod(mb, "Start", null) is IEnumerator routine) StartCoroutine(mb, routine, "Start");
        }

        static void CallAll(string name)
        {
            foreach (MonoBehaviour mb in Live())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled && Find(mb.GetType(), name).Length > 0)
                    CallMethod(mb, name, null);
        }

        static MethodInfo[] Find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo[] found;
            if (methods.TryGetValue(key, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod
                        && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
            found = list.ToArray();
            methods[key] = found;
            return found;
        }

        /// <summary>Calls the named method as SendMessage and Invoke do (any access; with the value if it takes one).</summary>
        internal static object CallMethod(Component target, string name, object value)
        {
            MethodInfo[] candidates = Find(target.GetType(), name);
            if (candidates.Length == 0) return null;
            MethodInfo method = candidates.FirstOrDefault(m => m.GetParameters().Length == (value == null ? 0 : 1)) ?? candidates[0];
            object[] args = null;
            if (method.GetParameters().Length == 1)
            {
                Type p = method.GetParameters()[0].ParameterType;
                args = new[] { value != null && p.IsInstanceOfType(value) ? value : (p.IsValueType ? Activator.CreateInstance(p) : null) };
            }
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(target.GetType().Name + "." + name, e.InnerException); }
            return null;
        }

        static void Report(string where, Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine("[engine] " + e.GetType().Name + " in " + where + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        // ---- invokes

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float repeat)
        {
            mb.invokes.Add(new Invocation { method = method, due = Time.time + delay, repeat = repeat });
            invokers.Add(mb);
        }

        static void RunInvokes()
        {
            foreach (MonoBehaviour mb in invokers.ToArray())
            {
                if (mb.destroyed) { invokers.Remove(mb); continue; }
                foreach (Invocation i in mb.invokes.ToArray())
                {
                    if (i.due > Time.time || !mb.invokes.Contains(i)) continue;
                    if (i.repeat > 0f) i.due += i.repeat; else mb.invokes.Remove(i);
                    CallMethod(mb, i.method, null);
                }
            }
        }

        // ---- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Routine r = new Routine { owner = owner, name = name, lastFrame = Time.frameCount };
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Routine r in routines.Where(r => r.owner == owner && (name == null || r.name == name)).ToArray())
            {
                routines.Remove(r);
                r.handle.done = true;
            }
        }

        static void Advance(Routine r)
        {
            r.lastFrame = Time.frameCount;
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(r.owner.GetType().Name + " coroutine", e); break; }
                if (!moved) { r.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
                r.waiting = y;
                if (y is WaitForSeconds w) r.wakeAt = Time.time + w.seconds;
                return;
            }
            routines.Remove(r);
            r.handle.done = true;
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (!routines.Contains(r)) continue;
                if (r.owner.destroyed) { routines.Remove(r); continue; }
                if ((r.waiting is WaitForEndOfFrame) != endOfFrame) continue;
                if (!endOfFrame && r.lastFrame >= Time.frameCount) continue;
                bool ready = r.waiting is WaitForSeconds ? Time.time >= r.wakeAt
                    : r.waiting is Coroutine c ? c.done
                    : r.waiting is AsyncOperation a ? a.isDone
                    : true;
                if (ready) Advance(r);
            }
        }
    }
}
