// Stand-in for the Unity engine (UnityEngine): the player loop, and the host-facing members Unity has
// no name for (scene builder hook, running frames, delivering input, registering prefabs, Reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class StandIn
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static int buildDepth;
        static int? requestedLevel;

        /// <summary>Builds the objects of scene N (the host's scene table). Called inside a build scope.</summary>
        public static Action<int> SceneBuilder;
        /// <summary>Scene names in build order; by default the game's MasterConstList.sceneNum.</summary>
        public static string[] SceneNames = DefaultSceneNames();
        /// <summary>Where Debug.Log, print and script exceptions go.</summary>
        public static TextWriter Output = Console.Out;
        /// <summary>True once Application.Quit was called.</summary>
        public static bool QuitRequested { get; private set; }

        static string[] DefaultSceneNames()
        {
            Type t = typeof(StandIn).Assembly.GetType("MasterConstList.sceneNum");
            return t == null ? new string[0] : Enum.GetNames(t);
        }

        /// <summary>Clears all engine state: objects, prefabs, time, input, PlayerPrefs, screen.</summary>
        public static void Reset()
        {
            objects.Clear(); version++; behaviours.Clear(); pendingAwake.Clear(); coroutines.Clear(); destroyQueue.Clear();
            touching.Clear(); buildDepth = 0; requestedLevel = null; QuitRequested = false;
            Resources.prefabs.Clear(); Resources.kinds.Clear(); Resources.placeholders.Clear();
            PlayerPrefs.store.Clear(); Input.ResetInputAxes(); Input.mousePosition = Vector3.zero;
            Time.time = 0f; Time.deltaTime = 0f; Time.frameCount = 0;
            Application.loadedLevel = 0; Application.loadedLevelName = ""; Application.dataPath = null;
            Screen.Reset(); Event.current = null; SceneBuilder = null;
        }

        /// <summary>The save folder (Application.persistentDataPath); null for the default save/.</summary>
        public static string PersistentDataPath { set { Application.dataPath = value; } }

        // ---- building ---------------------------------------------------------------------------

        /// <summary>Runs build with Awake held back, as a scene or prefab is wired before its scripts wake;
        /// then wakes every object it made that is active.</summary>
        public static void Build(Action build)
        {
            buildDepth++;
            try { build(); }
            finally { buildDepth--; }
            if (buildDepth == 0) FlushAwake();
        }

        /// <summary>Makes the object (and its children) a prefab that Resources.Load(path) returns.</summary>
        public static GameObject Prefab(string path, GameObject go)
        {
            MakeTemplate(go);
            Resources.prefabs[path] = go;
            return go;
        }

        /// <summary>Resources.Load(path or a path under it) gives a blank asset of this type (AudioClip, Texture2D, ...).</summary>
        public static void Kind(string path, Type type) { Resources.kinds[path] = type; }

        /// <summary>Loads scene 0 (or the given one) at once, as the player does at launch.</summary>
        public static void Start(int scene = 0)
        {
            requestedLevel = scene;
            LoadRequestedLevel();
        }

        internal static void MakeTemplate(GameObject go)
        {
            foreach (Transform t in go.transform.SelfAndDescendants())
            {
                t.gameObject.template = true;
                objects.Remove(t.gameObject);
                version++;
            }
        }

        internal static void Register(GameObject go) { objects.Add(go); version++; }

        internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed && !g.template); }

        // What the lookups read (active objects, by tag and name, colliders, cameras), rebuilt only
        // after something was made, destroyed, switched on or off, renamed or retagged.
        internal static int version;
        static int indexed = -1;
        static GameObject[] active;
        static Collider[] colliders;
        static Camera[] cameras;
        static Dictionary<string, GameObject[]> byTag;
        static Dictionary<string, GameObject> byName;

        internal static void Changed() { version++; }

        static void Index()
        {
            if (indexed == version) return;
            indexed = version;
            // An object counts as active here by its own activeSelf alone, and Runnable judges
            // scripts the same way, so a child of a switched-off parent is still found by lookups
            // and its scripts keep running, unlike Unity, where activeInHierarchy makes the whole
            // subtree inactive.
            active = objects.Where(g => !g.destroyed && !g.template && g.activeSelf).ToArray();
            colliders = active.SelectMany(g => g.components.OfType<Collider>()).Where(c => c && c.enabled).ToArray();
            cameras = active.Select(g => g.GetComponent<Camera>()).Where(c => c && c.enabled).OrderBy(c => c.depth).ToArray();
            byTag = active.GroupBy(g => g.tag).ToDictionary(g => g.Key, g => g.ToArray());
            byName = new Dictionary<string, GameObject>();
            foreach (GameObject g in active) if (!byName.ContainsKey(g.name)) byName[g.name] = g;
        }

        internal static GameObject[] Active() { Index(); return active; }
        internal static IEnumerable<Collider> ActiveColliders() { Index(); return colliders; }
        internal static Camera[] Cameras() { Index(); return cameras; }
        internal static GameObject[] Tagged(string tag) { Index(); GameObject[] found; return byTag.TryGetValue(tag, out found) ? found : new GameObject[0]; }
        internal static GameObject Named(string name) { Index(); GameObject found; return byName.TryGetValue(name, out found) ? found : null; }

        internal static Type TypeByName(string className)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetTypes().FirstOrDefault(x => x.Name == className && typeof(Component).IsAssignableFrom(x));
                if (t != null) return t;
            }
            throw new ArgumentException("no component class named " + className);
        }

        internal static bool IsNamed(Type t, string className)
        {
            for (; t != null; t = t.BaseType) if (t.Name == className) return true;
            return false;
        }

        static bool Live(GameObject go) { return go && !go.template; }
        static bool Runnable(MonoBehaviour mb) { return mb && !mb.dying && mb.awoken && mb.enabled && mb.gameObject.activeSelf && !mb.gameObject.template; }

        internal static void Added(Component c)
        {
            version++;
            c.OnAdded();
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || !Live(c.gameObject)) return;
            if (buildDepth > 0) pendingAwake.Add(mb);
            else if (c.gameObject.activeSelf) Awake(mb);
        }

        static void FlushAwake()
        {
            while (pendingAwake.Count > 0)
            {
                MonoBehaviour[] batch = pendingAwake.ToArray();
                pendingAwake.Clear();
                foreach (MonoBehaviour mb in batch) if (mb && !mb.deserialized) { mb.deserialized = true; Deserialized(mb, 0); }
                foreach (MonoBehaviour mb in batch)
                    if (mb && !mb.awoken && Live(mb.gameObject) && mb.gameObject.activeSelf) Awake(mb);
            }
        }

        static void Awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            behaviours.Add(mb);
            Call(mb, "Awake");
            if (mb && mb.enabled && mb.gameObject.activeSelf) Call(mb, "OnEnable");
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelf == value) return;
            go.activeSelf = value;
            version++;
            if (!Live(go)) return;
            // Switching an object off only stops its scripts' coroutines and calls no OnDisable,
            // unlike Unity, which calls OnDisable on each enabled script; only this object's own
            // scripts are visited, not those of its children.
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!mb) continue;
                if (value)
                {
                    if (!mb.awoken) { if (buildDepth == 0) Awake(mb); else if (!pendingAwake.Contains(mb)) pendingAwake.Add(mb); }
                    else if (mb.enabled) Call(mb, "OnEnable");
                }
                else if (mb.awoken) StopCoroutines(mb);
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            // Turning enabled off calls nothing here, unlike Unity, which calls OnDisable when an
            // awake script on an active object is disabled.
            if (mb.awoken && Live(mb.gameObject) && mb.gameObject.activeSelf && mb.enabled) Call(mb, "OnEnable");
        }

        // ---- Instantiate --------------------------------------------------------------------------

        /// <summary>Copies a GameObject with its children and components. Public and [SerializeField]
        /// fields are copied as Unity serializes them; references into the copied tree point at the copies.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>(), true, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject root = null;
            Build(() =>
            {
                List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
                root = CopyTree(src, null, map, pairs);
                foreach (var p in pairs) CopyFields(p.Key, p.Value, map, true, 0);
                root.name = src.name + "(Clone)";
                if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
            });
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            dst.activeSelf = src.activeSelf;
            version++;
            map[src] = dst;
            map[src.transform] = dst.transform;
            Transform t = dst.transform, s = src.transform;
            t.localPos = s.localPos; t.localRot = s.localRot; t.localScl = s.localScl;
            if (parent != null) { t.parentTransform = parent; parent.children.Add(t); }
            foreach (Component c in src.components.ToArray())
            {
                if (c is Transform || !c) continue;
                Component d = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(d);
                map[c] = d;
                pairs.Add(new KeyValuePair<Component, Component>(c, d));
            }
            foreach (Transform child in s.children.ToArray()) if (child) CopyTree(child.gameObject, t, map, pairs);
            foreach (var p in pairs.Where(p => p.Value.gameObject == dst)) Added(p.Value);
            return dst;
        }

        /// <summary>The fields Unity serializes: public or [SerializeField], not static, readonly or
        /// [NonSerialized], of a serializable type; up the class chain to Component.</summary>
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Transform)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && Serializable(f.FieldType))
                        yield return f;
            }
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, bool unityObject, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth));
        }

        /// <summary>What Unity's loading of a scene or prefab leaves in a script: a serialized string,
        /// array, list or serializable class is never null.</summary>
        static void Deserialized(object target, int depth)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                Type t = f.FieldType;
                object v = f.GetValue(target);
                if (v == null)
                {
                    if (t == typeof(string)) v = "";
                    else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                    else if (t.IsGenericType || (t.IsClass && !typeof(Object).IsAssignableFrom(t) && depth < 7)) v = Activator.CreateInstance(t, true);
                    else continue;
                    f.SetValue(target, v);
                }
                if (t.IsClass && !t.IsArray && !t.IsGenericType && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && depth < 7)
                    Deserialized(v, depth + 1);
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsSerializable && t.GetConstructor(Type.EmptyTypes) != null
                && !typeof(IEnumerable).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CopyValue(object v, Type type, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            Object uo = v as Object;
            if (!ReferenceEquals(uo, null)) { object m; return map.TryGetValue(uo, out m) ? m : uo; }
            if (v is string || v.GetType().IsValueType) return v;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), a.GetType().GetElementType(), map, depth), i);
                return copy;
            }
            if (v is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(CopyValue(e, null, map, depth));
                return copy;
            }
            if (depth >= 7) return null;
            object obj = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, obj, map, false, depth + 1);
            return obj;
        }

        // ---- Destroy --------------------------------------------------------------------------------

        /// <summary>Destroy takes effect at the end of the frame; a script destroyed now gets no more
        /// Update or LateUpdate calls meanwhile.</summary>
        internal static void ScheduleDestroy(Object obj, float at)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, at));
            if (at > Time.time) return;
            if (obj is MonoBehaviour mb) mb.dying = true;
            GameObject go = obj as GameObject;
            if (go != null)
                foreach (Transform t in go.transform.SelfAndDescendants())
                    foreach (MonoBehaviour m in t.gameObject.components.OfType<MonoBehaviour>()) m.dying = true;
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            version++;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (comp is Transform) go = comp.gameObject;
            if (go != null)
            {
                if (go.template) return;
                foreach (Transform t in go.transform.SelfAndDescendants().Reverse().ToArray())
                {
                    foreach (Component c in t.gameObject.components.ToArray()) DestroyComponent(c);
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                Transform tr = go.transform;
                if (tr.parentTransform != null) { tr.parentTransform.children.Remove(tr); }
            }
            else if (comp != null)
            {
                DestroyComponent(comp);
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (!c) return;
            MonoBehaviour mb = c as MonoBehaviour;
            // OnDestroy comes with no OnDisable before it, unlike Unity, which calls OnDisable on
            // an enabled script before its OnDestroy.
            if (mb != null && mb.awoken) Call(mb, "OnDestroy");
            c.destroyed = true;
            if (mb != null) { behaviours.Remove(mb); StopCoroutines(mb); }
        }

        // ---- messages -------------------------------------------------------------------------------

        static MethodInfo[] Methods(Type type, string name)
        {
            MethodInfo[] found;
            if (methods.TryGetValue((type, name), out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
            return methods[(type, name)] = list.ToArray();
        }

        /// <summary>Calls the message on one script; an exception is printed and play goes on.</summary>
        static bool Call(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
        {
            MethodInfo[] candidates = Methods(mb.GetType(), name);
            if (candidates.Length == 0) return false;
            MethodInfo m = hasArg ? candidates.FirstOrDefault(c => c.GetParameters().Length == 1 && Accepts(c.GetParameters()[0].ParameterType, arg)) : null;
            m = m ?? candidates.FirstOrDefault(c => c.GetParameters().Length == 0) ?? candidates[0];
            object[] args = null;
            if (m.GetParameters().Length == 1)
            {
                Type p = m.GetParameters()[0].ParameterType;
                args = new[] { Accepts(p, arg) && arg != null ? arg : (p.IsValueType ? Activator.CreateInstance(p) : null) };
            }
            try
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator routine && mb) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
            return true;
        }

        static bool Accepts(Type p, object arg)
        {
            if (arg == null) return !p.IsValueType;
            return p.IsInstanceOfType(arg);
        }

        internal static void Report(Exception e)
        {
            string where = e.StackTrace?.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0) ?? "";
            Output.WriteLine(e.GetType().Name + ": " + e.Message + " " + where);
        }

        /// <summary>SendMessage: every script on the object with a method of that name; false when none has it.</summary>
        internal static bool Send(GameObject go, string name, object arg, bool hasArg)
        {
            if (!go || !go.activeSelf || go.template) return false;
            bool any = false;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (mb) any |= Call(mb, name, arg, hasArg && arg != null);
            return any;
        }

        // ---- coroutines -----------------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == (object)owner).ToArray())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        static void Step(Coroutine co)
        {
            co.steppedFrame = Time.frameCount;
            co.waitingOn = null;
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); more = false; co.stack.Clear(); break; }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitingOn = y;
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        static bool Ready(Coroutine co)
        {
            if (co.steppedFrame >= Time.frameCount) return false;
            if (co.waitingOn is WaitForSeconds) return Time.time >= co.resumeAt - 1e-5f;
            if (co.waitingOn is Coroutine inner) return inner.done;
            // Any other yield, including WaitForEndOfFrame and WaitForFixedUpdate, resumes at the
            // next frame's coroutine step after Update, unlike Unity, where WaitForEndOfFrame
            // resumes later in the same frame and WaitForFixedUpdate after the next physics step.
            return true;
        }

        static void StepCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                MonoBehaviour mb = co.owner;
                if (!mb || !mb.gameObject.activeSelf) { co.done = true; coroutines.Remove(co); continue; }
                if (Ready(co)) Step(co);
            }
        }

        // ---- the frame ------------------------------------------------------------------------------

        /// <summary>Runs one frame of the given game time: Start, triggers, Start (of what the triggers
        /// made), Update, coroutines, LateUpdate, then the frame's Destroy calls and scene load.</summary>
        public static void Frame(float deltaTime)
        {
            // No FixedUpdate is ever called, and triggers are checked once per frame rather than
            // per physics step, unlike Unity, which runs FixedUpdate and physics before Update.
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            StartPending();
            Triggers();
            StartPending();
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Runnable(mb) && mb.started) Call(mb, "Update");
            StepCoroutines();
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Runnable(mb) && mb.started) Call(mb, "LateUpdate");
            EndOfFrame();
            Input.down.Clear();
            Input.up.Clear();
        }

        static void StartPending()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Runnable(mb) && !mb.started) { mb.started = true; Call(mb, "Start"); }
        }

        /// <summary>Runs frames of the given step until the seconds of game time have passed.</summary>
        public static void Run(float seconds, float step = 0.02f)
        {
            for (float t = 0f; t < seconds - 1e-6f && !QuitRequested; t += step) Frame(step);
        }

        static void EndOfFrame()
        {
            foreach (var d in destroyQueue.ToArray())
            {
                if (d.Value > Time.time + 1e-6f) continue;
                destroyQueue.Remove(d);
                DestroyNow(d.Key);
            }
            if (requestedLevel.HasValue) LoadRequestedLevel();
        }

        /// <summary>Trigger pairs: a trigger and any other enabled collider whose boxes overlap in x and y
        /// (the camera looks down z, so depth does not keep two things apart).</summary>
        static void Triggers()
        {
            Collider[] all = ActiveColliders().ToArray();
            float[] x0 = new float[all.Length], x1 = new float[all.Length], y0 = new float[all.Length], y1 = new float[all.Length];
            for (int i = 0; i < all.Length; i++)
            {
                Bounds b = all[i].bounds;
                Vector3 lo = b.min, hi = b.max;
                x0[i] = lo.x; x1[i] = hi.x; y0[i] = lo.y; y1[i] = hi.y;
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
            {
                if (!all[i].isTrigger) continue;
                GameObject gi = all[i].owner;
                for (int j = 0; j < all.Length; j++)
                {
                    if (j == i || (all[j].isTrigger && j < i) || ReferenceEquals(gi, all[j].owner)) continue;
                    // Pairs form with no Rigidbody on either collider and ignore z, unlike Unity's
                    // 3D physics, which sends trigger messages only when one of the two has a
                    // Rigidbody and tests overlap on all three axes; no OnTriggerStay is ever
                    // sent, though Unity sends it while a pair keeps touching.
                    if (x0[i] <= x1[j] && x1[i] >= x0[j] && y0[i] <= y1[j] && y1[i] >= y0[j]) now.Add(i < j ? (all[i], all[j]) : (all[j], all[i]));
                }
            }
            foreach (var p in now.Where(p => !touching.Contains(p)).ToArray())
            {
                if (p.Item1 && p.Item2) Send(p.Item1.gameObject, "OnTriggerEnter", p.Item2, true);
                if (p.Item1 && p.Item2) Send(p.Item2.gameObject, "OnTriggerEnter", p.Item1, true);
            }
            foreach (var p in touching.Where(p => !now.Contains(p)).ToArray())
            {
                if (p.Item1 && p.Item2) Send(p.Item1.gameObject, "OnTriggerExit", p.Item2, true);
                if (p.Item1 && p.Item2) Send(p.Item2.gameObject, "OnTriggerExit", p.Item1, true);
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        // ---- scenes ---------------------------------------------------------------------------------

        internal static void RequestLevel(int index) { requestedLevel = index; }

        static void LoadRequestedLevel()
        {
            int index = requestedLevel.Value;
            requestedLevel = null;
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.persistent).ToArray()) DestroyNow(go);
            foreach (var d in destroyQueue.ToArray()) if (!d.Key) destroyQueue.Remove(d);
            Application.loadedLevel = index;
            Application.loadedLevelName = index < SceneNames.Length ? SceneNames[index] : index.ToString();
            Build(() => { if (SceneBuilder != null) SceneBuilder(index); });
            foreach (GameObject go in LiveObjects().ToArray()) Send(go, "OnLevelWasLoaded", index, true);
        }

        internal static void Quit()
        {
            foreach (GameObject go in LiveObjects().ToArray()) Send(go, "OnApplicationQuit", null, false);
            QuitRequested = true;
        }

        // ---- input ----------------------------------------------------------------------------------

        /// <summary>A key goes down this frame (GetKeyDown, anyKeyDown) and OnGUI gets its key event.</summary>
        public static void KeyDown(KeyCode key)
        {
            Input.down.Add(key);
            Gui(new Event { type = EventType.KeyDown, keyCode = key });
        }

        /// <summary>The key comes up this frame (GetKeyUp).</summary>
        public static void KeyUp(KeyCode key)
        {
            // No KeyUp event reaches OnGUI, unlike Unity, which delivers one to OnGUI when a key
            // is released.
            Input.up.Add(key);
        }

        public static Vector3 MousePosition { set { Input.mousePosition = value; } }

        /// <summary>A mouse button goes down (or up) this frame at the mouse position. The frame's
        /// Starts come before its input, as in Unity, so an object made last frame has started.</summary>
        public static void MouseButton(int button, bool down)
        {
            StartPending();
            KeyCode k = KeyCode.Mouse0 + button;
            if (down) Input.down.Add(k);
            else Input.up.Add(k);
            // The mouse event is given only its type, with no button or mouse position set, unlike
            // Unity, which fills both in.
            Gui(new Event { type = down ? EventType.MouseDown : EventType.MouseUp });
        }

        /// <summary>OnGUI of every running script, with the event as Event.current, as it is delivered.</summary>
        static void Gui(Event e)
        {
            // OnGUI runs only when a key or mouse event is delivered here, never inside Frame,
            // unlike Unity, which also calls OnGUI for Layout and Repaint events every frame.
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!Runnable(mb) || Methods(mb.GetType(), "OnGUI").Length == 0) continue;
                Event.current = e;
                Call(mb, "OnGUI");
            }
            Event.current = null;
        }

        /// <summary>Sends a message to an object as the engine would (OnMouseDown, OnClick, ...).</summary>
        public static bool Message(GameObject go, string name, object arg = null) { return Send(go, name, arg, arg != null); }

        /// <summary>Live, active objects in creation order (the host's `show` and lookups).</summary>
        public static IEnumerable<GameObject> Objects() { return Active(); }
    }
}
