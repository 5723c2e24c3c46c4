// Stand-in for the Unity engine: the player loop and the host's controls (scenes, prefabs, frames,
// input, reset). Unity itself does this part; here a host program or a test calls Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each Frame advances unscaled time by exactly this step and game time by this step times
        /// Time.timeScale, unlike Unity, where a frame's delta is however long the frame really
        /// took.
        /// </summary>
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        static int pendingScene = -2;
        static AsyncOperation pendingOperation;

        internal static bool deferAwake, inFixedStep, loading;
        internal static double time, unscaledTime, fixedAccumulator;
        internal static int frameCount;
        internal static int sceneIndex = -1;
        internal static string sceneName = "";

        /// <summary>Set by Application.Quit: the player asked the game to end.</summary>
        public static bool quitRequested { get; internal set; }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string methodName;
            public object waitFor;
            public double until;
            public int frame;
            public bool done;
        }

        internal class Invocation
        {
            public MonoBehaviour target;
            public string methodName;
            public double time;
        }

        // ---- host API ----

        public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        /// <summary>Loads a registered scene at once.</summary>
        public static void LoadScene(string name)
        {
            int index = SceneIndex(name);
            if (index < 0) throw new ArgumentException("No scene named " + name);
            Load(index, scenes[index].Value, name);
        }

        /// <summary>Builds a nameless scene (for a test) in place of the current one.</summary>
        public static void Build(Action build) { Load(-1, build, ""); }

        /// <summary>Keeps a GameObject out of the scene as a prefab; make it inside a build.</summary>
        public static GameObject Prefab(GameObject go) { go.asset = true; return go; }

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n; i++) Frame();
        }

        public static void HoldKey(KeyCode key, bool down) { Input.Hold(key, down); }
        public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }
        public static void SetMouse(Vector3 position) { Input.mousePosition = position; }

        /// <summary>Clears the world, time, PlayerPrefs, input and scenes for the next test.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parentTransform == null) DestroyNow(go);
            objects.Clear();
            components.Clear();
            routines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            pendingScene = -2;
            pendingOperation = null;
            time = unscaledTime = fixedAccumulator = 0;
            frameCount = 0;
            sceneIndex = -1;
            sceneName = "";
            Time.timeScale = 1f;
            PlayerPrefs.DeleteAll();
            Input.Clear();
            Random.Reset();
            Physics.Clear();
            Social.Active = null;
            RenderSettings.skybox = null;
            quitRequested = false;
        }

        // ---- scenes ----

        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

        internal static AsyncOperation RequestLoad(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            pendingScene = index;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        internal static AsyncOperation RequestLoad(string name)
        {
            int index = SceneIndex(name);
            if (index < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            return RequestLoad(index);
        }

        static void Load(int index, Action build, string name)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parentTransform == null && !go.persistent && !go.asset) DestroyNow(go);
            sceneIndex = index;
            sceneName = name;
            deferAwake = loading = true;
            try
            {
                build();
                deferAwake = false;
                foreach (Component c in components.ToArray())
                    if (c is MonoBehaviour mb && !mb.awakened && !mb.destroyed && mb.gameObject.activeInHierarchy) AwakeOne(mb);
                if (index >= 0) Broadcast("OnLevelWasLoaded", index);
            }
            finally { deferAwake = loading = false; }
        }

        // ---- the player loop ----

        public static void Frame()
        {
            if (pendingScene >= -1)
            {
                int index = pendingScene;
                AsyncOperation op = pendingOperation;
                pendingScene = -2;
                Load(index, scenes[index].Value, scenes[index].Key);
                op.Finish();
            }
            float dt = FrameTime * Time.timeScale;
            unscaledTime += FrameTime;
            time += dt;
            RunStarts();
            fixedAccumulator += dt;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                inFixedStep = true;
                try
                {
                    Broadcast("FixedUpdate", null);
                    Physics.Simulate(Time.fixedDeltaTime);
                }
                finally { inFixedStep = false; }
            }
            RunStarts();
            Broadcast("Update", null);
            foreach (Component c in components.ToArray())
                if (!(c is MonoBehaviour) && c is Behaviour b && b.isActiveAndEnabled) b.EngineUpdate(dt);
            RunInvokes();
            RunRoutines();
            Broadcast("LateUpdate", null);
            Broadcast("OnGUI", null);
            RunDestroys();
            Input.EndFrame();
            frameCount++;
        }

        static void RunStarts()
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && mb.awakened && !mb.started && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    MethodInfo m = FindMethod(mb.GetType(), "Start", 0);
                    if (m != null && typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
                        StartCoroutine(mb, (IEnumerator)Invoke(mb, m, null), null);
                    else Call(mb, "Start", null, false);
                }
        }

        static void Broadcast(string message, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && mb.awakened && mb.isActiveAndEnabled && (mb.started || message == "OnLevelWasLoaded"))
                    Call(mb, message, value, false);
        }

        internal static void AwakeOne(MonoBehaviour mb)
        {
            mb.awakened = true;
            Call(mb, "Awake", null, false);
            if (mb.enabledField && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null, false);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.awakened || deferAwake || !mb.gameObject.activeInHierarchy) return;
            Call(mb, mb.enabledField ? "OnEnable" : "OnDisable", null, false);
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (!go.activeSelfField) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (nowActive)
                {
                    if (deferAwake) continue;
                    if (!mb.awakened) AwakeOne(mb);
                    else if (mb.enabledField) Call(mb, "OnEnable", null, false);
                }
                else
                {
                    StopCoroutines(mb, r => true);
                    if (mb.awakened && mb.enabledField) Call(mb, "OnDisable", null, false);
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) ActivationChanged(child.gameObject, nowActive);
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int argumentCount)
        {
            string key = type.FullName + ":" + name + ":" + argumentCount;
            if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name != name || n > 1 || m.IsGenericMethodDefinition) continue;
                    if (found == null || n == argumentCount) found = m;
                }
            methodCache[key] = found;
            return found;
        }

        /// <summary>Calls a message method of any visibility; returns whether the script has it.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object value, bool hasValue)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, value != null || hasValue ? 1 : 0);
            if (m == null) return false;
            object[] args = null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                if (value != null && !pt.IsInstanceOfType(value) && value is IConvertible && pt.IsPrimitive) value = Convert.ChangeType(value, pt);
                args = new[] { value };
            }
            Invoke(mb, m, args);
            return true;
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (ArgumentException e) { Report(e); }
            return null;
        }

        // A script's exception is logged and play goes on, as in Unity.
        internal static void Report(Exception e) { Debug.LogException(e); }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine { owner = owner, routine = routine, methodName = methodName };
            routines.Add(r);
            Step(r);
            return new Coroutine { state = r };
        }

        static void Step(Routine r)
        {
            try
            {
                if (!r.routine.MoveNext()) { r.done = true; return; }
            }
            catch (Exception e) { r.done = true; Report(e); return; }
            r.waitFor = r.routine.Current;
            // A scene loads between frames: what it starts waits for the coming frame, not the one after.
            r.frame = loading ? frameCount - 1 : frameCount;
            if (r.waitFor is WaitForSeconds w) r.until = time + w.seconds;
        }

        static bool Ready(Routine r)
        {
            object w = r.waitFor;
            if (w is WaitForSeconds) return frameCount > r.frame && time + 1e-5 >= r.until;
            if (w is AsyncOperation op) return op.isDone;
            if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
            if (w is Coroutine c) return c.state.done;
            return frameCount > r.frame;
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
                if (!r.done && !r.owner.destroyed && Ready(r)) Step(r);
            routines.RemoveAll(r => r.done || r.owner.destroyed);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Routine> match)
        {
            foreach (Routine r in routines) if (r.owner == (object)owner && match(r)) r.done = true;
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.time > time + 1e-5 || !invokes.Remove(i) || i.target.destroyed) continue;
                MethodInfo m = FindMethod(i.target.GetType(), i.methodName, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.methodName + " couldn't be called.");
                else Invoke(i.target, m, null);
            }
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, double>(obj, delay > 0 ? time + delay : -1));
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, double> d in destroyQueue.ToArray())
                if (d.Value < 0 || d.Value <= time + 1e-5)
                {
                    destroyQueue.Remove(d);
                    DestroyNow(d.Key);
                }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToArray()) RemoveComponent(c, active);
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (obj is Component comp)
            {
                RemoveComponent(comp, comp.gameObject.activeInHierarchy);
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        static void RemoveComponent(Component c, bool active)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, r => true);
                invokes.RemoveAll(i => i.target == (object)mb);
                if (mb.awakened && active && mb.enabledField) Call(mb, "OnDisable", null, false);
                if (mb.awakened) Call(mb, "OnDestroy", null, false);
            }
            c.destroyed = true;
            components.Remove(c);
        }
    }

    /// <summary>Instantiate: clones a hierarchy as Unity does, remapping references inside it.</summary>
    internal static class Cloner
    {
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent, bool worldSpace)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            bool defer = Engine.deferAwake;
            Engine.deferAwake = true;
            GameObject copy;
            try
            {
                copy = CloneTree(source, map, pairs);
                foreach (KeyValuePair<Component, Component> p in pairs)
                {
                    bool script = p.Key is MonoBehaviour;
                    CopyFields(p.Key, p.Value, map, script ? typeof(MonoBehaviour) : typeof(Component), script);
                    if (p.Key is Behaviour b) ((Behaviour)p.Value).enabledField = b.enabledField;
                    if (script) SerializedFields.FillDefaults(p.Value, 0);
                    else p.Value.OnCloned();
                }
                copy.name = source.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, worldSpace);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            }
            finally { Engine.deferAwake = defer; }
            if (!defer) AwakeTree(copy);
            return original is GameObject ? copy : map[original];
        }

        static void AwakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.awakened && !mb.destroyed) Engine.AwakeOne(mb);
            foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.activeSelfField = src.activeSelfField;
            map[src] = dst;
            map[src.transform] = dst.transform;
            Transform s = src.transform, d = dst.transform;
            d.localPositionField = s.localPositionField;
            d.localRotationField = s.localRotationField;
            d.localScaleField = s.localScaleField;
            if (s is RectTransform sr) { ((RectTransform)d).offsetMin = sr.offsetMin; ((RectTransform)d).offsetMax = sr.offsetMax; }
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in s.children)
            {
                GameObject cc = CloneTree(child.gameObject, map, pairs);
                cc.transform.parentTransform = d;
                d.children.Add(cc.transform);
            }
            return dst;
        }

        static readonly object Skip = new object();

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, Type stop, bool script)
        {
            for (Type t = src.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (script && !SerializedFields.IsSerialized(f)) continue;
                    object v = CopyValue(f.GetValue(src), f.FieldType, map, script);
                    if (v != Skip) f.SetValue(dst, v);
                }
        }

        static object CopyValue(object v, Type type, Dictionary<Object, Object> map, bool script)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type vt = v.GetType();
            // Struct values are copied as they are, so an Object reference held inside a
            // serializable struct still points into the original hierarchy, unlike Unity's
            // Instantiate, which remaps such references as it does for class fields.
            if (vt.IsPrimitive || vt.IsEnum || v is string || vt.IsValueType) return v;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(vt.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Unskip(CopyValue(a.GetValue(i), vt.GetElementType(), map, script)), i);
                return copy;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(vt);
                foreach (object e in (IList)v) list.Add(Unskip(CopyValue(e, vt.GetGenericArguments()[0], map, script)));
                return list;
            }
            if (vt.IsSerializable && !(v is Delegate) && vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object copy = Activator.CreateInstance(vt, true);
                CopyFields(v, copy, map, typeof(object), true);
                return copy;
            }
            return script ? Skip : v;
        }

        static object Unskip(object v) { return v == Skip ? null : v; }
    }

    /// <summary>Unity's serializer leaves no serialized field null: strings are empty, arrays and lists
    /// empty, and [Serializable] classes constructed.</summary>
    internal static class SerializedFields
    {
        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        }

        internal static void FillDefaults(object target, int depth)
        {
            if (depth > 7) return;
            Type stop = target is MonoBehaviour ? typeof(MonoBehaviour) : typeof(object);
            for (Type t = target.GetType(); t != null && t != stop; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f)) continue;
                    Type ft = f.FieldType;
                    object v = f.GetValue(target);
                    if (v == null)
                    {
                        if (ft == typeof(string)) v = "";
                        else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                        else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
                        else if (IsSerializableClass(ft)) v = Activator.CreateInstance(ft, true);
                        else continue;
                        f.SetValue(target, v);
                    }
                    if (IsSerializableClass(ft)) FillDefaults(v, depth + 1);
                }
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && t != typeof(string) && !t.IsArray && !t.IsGenericType
                && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }
    }
}
