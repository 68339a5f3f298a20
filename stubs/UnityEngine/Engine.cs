// Stand-in for the Unity engine's player loop and object store (UnityEngine, internal): the scene's
// objects, script life cycle (Awake/OnEnable/Start/Update/.../OnDestroy), coroutines, invokes,
// delayed destroys, level loads and Instantiate's copying. Driven by EngineHost.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private sealed class Callbacks
        {
            public MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy;
            public MethodInfo OnApplicationPause, OnApplicationFocus, OnApplicationQuit;
        }

        private sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
        }

        private sealed class PendingDestroy
        {
            public Object target;
            public float due;
        }

        private sealed class LevelLoad
        {
            public string name;
            public int index;
            public bool additive;
            public AsyncOperation operation;
            public int requestFrame;
        }

        private static readonly List<GameObject> scene = new List<GameObject>();
        private static readonly List<MonoBehaviour> runningScripts = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
        private static readonly List<LevelLoad> loads = new List<LevelLoad>();
        private static readonly List<GameObject> heldObjects = new List<GameObject>();
        private static int holdDepth;
        private static bool inFrame;

        private static readonly Dictionary<Type, Callbacks> callbackCache = new Dictionary<Type, Callbacks>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> namedCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        private static readonly Dictionary<Type, FieldInfo[]> componentFieldCache = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<Type, FieldInfo[]> classFieldCache = new Dictionary<Type, FieldInfo[]>();
        private static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", AnyInstance);
        private static readonly object[] argTrue = { true };
        private static readonly object[] argFalse = { false };

        // ---- scene registry and held (not yet activated) objects ----

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            scene.Add(go);
            if (holdDepth > 0)
            {
                go.held = true;
                heldObjects.Add(go);
            }
        }

        // Takes the object and its children out of the scene, as the parts of a prefab asset are.
        internal static void Unregister(GameObject root)
        {
            List<GameObject> all = new List<GameObject>();
            CollectTree(root, all);
            foreach (GameObject go in all)
            {
                go.inScene = go.held = false;
                scene.Remove(go);
                heldObjects.Remove(go);
            }
        }

        internal static List<GameObject> SceneObjects()
        {
            return scene;
        }

        // While held, new scene objects wait: their scripts get Awake/OnEnable only on release, once
        // every object of the batch (a loaded scene, an Instantiate copy, a Spawn) is set up.
        internal static void Hold()
        {
            holdDepth++;
        }

        internal static void Release()
        {
            if (--holdDepth > 0) return;
            holdDepth = 0;
            GameObject[] batch = heldObjects.ToArray();
            heldObjects.Clear();
            foreach (GameObject go in batch) go.held = false;
            foreach (GameObject go in batch)
            {
                if (!go.destroyed) RefreshComponents(go);
            }
        }

        // Holds an object already in the scene with the current batch, as if it were new.
        internal static void HoldExisting(GameObject go)
        {
            if (holdDepth > 0 && !go.held)
            {
                go.held = true;
                heldObjects.Add(go);
            }
        }

        internal static void MoveHeldToEnd(GameObject go)
        {
            if (heldObjects.Remove(go)) heldObjects.Add(go);
        }

        internal static bool IsLoadingLevel { get { return loads.Count > 0; } }

        // ---- life cycle ----

        internal static void Refresh(MonoBehaviour script)
        {
            GameObject go = script.owner;
            if (script.destroyed || script.dying || go == null || go.dying) return;
            Callbacks cb = CallbacksOf(script.GetType());
            bool live = go.inScene && !go.held && !go.destroyed && go.activeInHierarchy;
            if (live && !script.awoken)
            {
                script.awoken = true;
                Call(script, cb.Awake, null);
                if (script.destroyed || script.dying) return;
                live = !go.destroyed && go.activeInHierarchy;
            }
            bool shouldRun = live && script.enabled;
            if (shouldRun && !script.running)
            {
                script.running = true;
                runningScripts.Add(script);
                Call(script, cb.OnEnable, null);
            }
            else if (!shouldRun && script.running)
            {
                script.running = false;
                runningScripts.Remove(script);
                Call(script, cb.OnDisable, null);
                if (!go.activeInHierarchy) StopCoroutines(script, null);
            }
        }

        internal static void RefreshComponents(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour script = c as MonoBehaviour;
                if (script != null) Refresh(script);
            }
        }

        internal static void RefreshTree(GameObject go)
        {
            RefreshComponents(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (!child.owner.destroyed) RefreshTree(child.owner);
            }
        }

        private static Callbacks CallbacksOf(Type type)
        {
            Callbacks cb;
            if (callbackCache.TryGetValue(type, out cb)) return cb;
            Type[] none = Type.EmptyTypes;
            Type[] flag = { typeof(bool) };
            cb = new Callbacks
            {
                Awake = FindMethod(type, "Awake", none),
                OnEnable = FindMethod(type, "OnEnable", none),
                Start = FindMethod(type, "Start", none),
                FixedUpdate = FindMethod(type, "FixedUpdate", none),
                Update = FindMethod(type, "Update", none),
                LateUpdate = FindMethod(type, "LateUpdate", none),
                OnDisable = FindMethod(type, "OnDisable", none),
                OnDestroy = FindMethod(type, "OnDestroy", none),
                OnApplicationPause = FindMethod(type, "OnApplicationPause", flag),
                OnApplicationFocus = FindMethod(type, "OnApplicationFocus", flag),
                OnApplicationQuit = FindMethod(type, "OnApplicationQuit", none)
            };
            callbackCache[type] = cb;
            return cb;
        }

        // Script methods may be private and declared on a base script class.
        private static MethodInfo FindMethod(Type type, string name, Type[] args)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, AnyInstance | BindingFlags.DeclaredOnly, null, args, null);
                if (m != null) return m;
            }
            return null;
        }

        // Calls a script method; what it throws is logged and the frame goes on, as in Unity.
        private static object Call(MonoBehaviour script, MethodInfo method, object[] args)
        {
            if (method == null) return null;
            try
            {
                return method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception ex)
            {
                Debug.LogCaught(ex);
                return null;
            }
        }

        // Calls the named method on every script of the object, with the value when the method takes one,
        // the way Unity's SendMessage does; what the method throws is logged, as in Unity.
        internal static void SendMessage(GameObject target, string method, object value)
        {
            // Unlike Unity, this also reaches scripts on inactive GameObjects, and a message with
            // no receiver is never reported, where Unity's default RequireReceiver option logs an
            // error.
            foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
            {
                for (Type type = script.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    MethodInfo m = type.GetMethod(method, AnyInstance | BindingFlags.DeclaredOnly);
                    if (m == null) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) Call(script, m, null);
                    else if (ps.Length == 1 && (value == null || ps[0].ParameterType.IsInstanceOfType(value)))
                        Call(script, m, new object[] { value });
                    break;
                }
            }
        }

        internal static object CallByName(MonoBehaviour script, string methodName)
        {
            Type type = script.GetType();
            Dictionary<string, MethodInfo> named;
            if (!namedCache.TryGetValue(type, out named))
            {
                named = new Dictionary<string, MethodInfo>();
                namedCache[type] = named;
            }
            MethodInfo method;
            if (!named.TryGetValue(methodName ?? "", out method))
            {
                method = methodName == null ? null : FindMethod(type, methodName, Type.EmptyTypes);
                named[methodName ?? ""] = method;
            }
            if (method == null)
            {
                Debug.LogError("Trying to Invoke method: " + type.Name + "." + methodName + " couldn't be called.");
                return null;
            }
            return Call(script, method, null);
        }

        // ---- the frame ----

        internal static void Frame(float deltaTime)
        {
            if (inFrame) throw new InvalidOperationException("EngineHost.Frame called from inside a frame.");
            inFrame = true;
            try
            {
                Time.Advance(deltaTime);
                Input.BeginFrame();
                MonoBehaviour[] scripts = runningScripts.ToArray();
                foreach (MonoBehaviour s in scripts)
                {
                    if (s.running && !s.started)
                    {
                        s.started = true;
                        IEnumerator routine = Call(s, CallbacksOf(s.GetType()).Start, null) as IEnumerator;
                        if (routine != null && !s.destroyed) StartCoroutine(s, routine, null);
                    }
                }
                while (Time.BeginFixedStep()) RunScripts(1);
                RunScripts(2);
                RunInvokes();
                RunCoroutines(false);
                RunScripts(3);
                RunCoroutines(true);
                RunDestroys();
                RunLoads();
            }
            finally
            {
                Input.EndFrame();
                inFrame = false;
            }
        }

        private static void RunScripts(int phase)
        {
            foreach (MonoBehaviour s in runningScripts.ToArray())
            {
                if (!s.running || !s.started) continue;
                Callbacks cb = CallbacksOf(s.GetType());
                Call(s, phase == 1 ? cb.FixedUpdate : phase == 2 ? cb.Update : cb.LateUpdate, null);
            }
        }

        internal static void SendApplicationMessage(string message, bool value)
        {
            foreach (GameObject go in scene.ToArray())
            {
                if (go.destroyed) continue;
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour s = c as MonoBehaviour;
                    if (s == null || s.destroyed || !s.awoken) continue;
                    Callbacks cb = CallbacksOf(s.GetType());
                    if (message == "OnApplicationQuit") Call(s, cb.OnApplicationQuit, null);
                    else if (go.activeInHierarchy)
                    {
                        MethodInfo m = message == "OnApplicationPause" ? cb.OnApplicationPause : cb.OnApplicationFocus;
                        Call(s, m, value ? argTrue : argFalse);
                    }
                }
            }
        }

        // ---- invokes ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method));
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                while (invokes.Contains(e) && Time.time >= e.due)
                {
                    if (Object.IsNull(e.owner))
                    {
                        invokes.Remove(e);
                        break;
                    }
                    if (e.repeat > 0f) e.due += e.repeat; else invokes.Remove(e);
                    CallByName(e.owner, e.method);
                }
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: the routine is null.");
                return null;
            }
            GameObject go = owner.owner;
            if (owner.destroyed || go == null || !go.inScene || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner == (object)owner && (methodName == null || co.methodName == methodName)) Finish(co);
            }
        }

        private static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        private static void Step(Coroutine co)
        {
            co.lastStepFrame = Time.frameCount;
            co.atEndOfFrame = false;
            co.timed = false;
            co.waitFor = null;
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception ex)
            {
                Debug.LogCaught(ex);
                more = false;
            }
            if (co.done) return;
            if (!more)
            {
                Finish(co);
                return;
            }
            object current = co.routine.Current;
            WaitForSeconds seconds = current as WaitForSeconds;
            IEnumerator nested = current as IEnumerator;
            if (seconds != null)
            {
                co.timed = true;
                co.resumeTime = Time.time + seconds.seconds;
            }
            else if (current is WaitForEndOfFrame)
            {
                co.atEndOfFrame = true;
            }
            else if (nested != null)
            {
                co.waitFor = StartCoroutine(co.owner, nested, null);
            }
            else if (current is Coroutine || current is AsyncOperation || current is WWW)
            {
                co.waitFor = current;
            }
        }

        private static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (endOfFrame) return co.atEndOfFrame;
            if (co.atEndOfFrame || co.lastStepFrame >= Time.frameCount) return false;
            if (co.timed) return Time.time >= co.resumeTime;
            Coroutine inner = co.waitFor as Coroutine;
            if (inner != null) return inner.done;
            AsyncOperation op = co.waitFor as AsyncOperation;
            if (op != null) return op.isDone;
            WWW www = co.waitFor as WWW;
            if (www != null) return www.isDone;
            return true;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                MonoBehaviour owner = co.owner;
                if (owner.destroyed || owner.owner.destroyed || !owner.owner.activeInHierarchy)
                {
                    Finish(co);
                    continue;
                }
                if (Ready(co, endOfFrame)) Step(co);
            }
        }

        // ---- destroying ----

        internal static void Destroy(Object target, float delay)
        {
            if (Object.IsNull(target)) return;
            destroys.Add(new PendingDestroy { target = target, due = Time.time + delay });
        }

        private static void RunDestroys()
        {
            for (int round = 0; round < 10; round++)
            {
                List<PendingDestroy> due = destroys.FindAll(d => Time.time >= d.due);
                if (due.Count == 0) return;
                destroys.RemoveAll(d => due.Contains(d));
                foreach (PendingDestroy d in due) DestroyNow(d.target);
            }
        }

        internal static void DestroyNow(Object target)
        {
            if (Object.IsNull(target) || target.dying) return;
            GameObject go = target as GameObject;
            Component component = target as Component;
            if (go != null)
            {
                DestroyGameObject(go);
            }
            else if (target is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (component != null)
            {
                DestroyComponent(component);
            }
            else
            {
                target.destroyed = true;
            }
        }

        private static void DestroyGameObject(GameObject root)
        {
            List<GameObject> all = new List<GameObject>();
            CollectTree(root, all);
            foreach (GameObject go in all) go.dying = true;
            foreach (GameObject go in all)
            {
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour s = c as MonoBehaviour;
                    if (s != null && s.running) Disable(s);
                }
            }
            foreach (GameObject go in all)
            {
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour s = c as MonoBehaviour;
                    if (s != null && s.awoken && !s.destroyed) Call(s, CallbacksOf(s.GetType()).OnDestroy, null);
                }
            }
            foreach (GameObject go in all)
            {
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                    MonoBehaviour s = c as MonoBehaviour;
                    if (s != null) Forget(s);
                }
                go.destroyed = true;
            }
            root.transform.Detach();
            scene.RemoveAll(g => g.destroyed);
            heldObjects.RemoveAll(g => g.destroyed);
        }

        /// <summary>
        /// RequireComponent is not checked here, so any component can be removed; Unity refuses to
        /// remove a component that another on the object requires, and logs an error.
        /// </summary>
        private static void DestroyComponent(Component c)
        {
            c.dying = true;
            MonoBehaviour s = c as MonoBehaviour;
            if (s != null)
            {
                if (s.running) Disable(s);
                if (s.awoken) Call(s, CallbacksOf(s.GetType()).OnDestroy, null);
                Forget(s);
            }
            c.destroyed = true;
            if (c.owner != null) c.owner.components.Remove(c);
        }

        private static void Disable(MonoBehaviour s)
        {
            s.running = false;
            runningScripts.Remove(s);
            Call(s, CallbacksOf(s.GetType()).OnDisable, null);
        }

        private static void Forget(MonoBehaviour s)
        {
            s.running = false;
            runningScripts.Remove(s);
            StopCoroutines(s, null);
            CancelInvokes(s, null);
        }

        private static void CollectTree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.children) CollectTree(child.owner, all);
        }

        // ---- finding ----

        internal static Object[] FindObjects(Type type, bool firstOnly)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in scene)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                {
                    if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
                }
                if (firstOnly && found.Count > 0) break;
            }
            return found.ToArray();
        }

        // Every object in the scene, inactive ones included, with their components.
        internal static void CollectAll(Type type, List<Object> found)
        {
            foreach (GameObject go in scene)
            {
                if (go.destroyed) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                {
                    if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
                }
            }
        }

        // ---- level loading ----

        internal static AsyncOperation RequestLoad(string name, int index, bool additive, bool async)
        {
            LevelLoad load = new LevelLoad
            {
                name = name,
                index = index,
                additive = additive,
                operation = async ? new AsyncOperation() : null,
                requestFrame = async ? Time.frameCount : -1
            };
            loads.Add(load);
            return load.operation;
        }

        private static void RunLoads()
        {
            foreach (LevelLoad load in loads.ToArray())
            {
                if (load.requestFrame >= Time.frameCount) continue;
                loads.Remove(load);
                LoadLevel(load.name, load.index, load.additive);
                if (load.operation != null) load.operation.Complete();
            }
        }

        // A non-additive load destroys what is not kept (DontDestroyOnLoad), then the host builds the
        // scene's objects; they are activated together once it returns.
        internal static void LoadLevel(string name, int index, bool additive)
        {
            if (!additive)
            {
                Application.levelIndex = index;
                Application.levelName = name;
                foreach (GameObject go in scene.ToArray())
                {
                    if (!go.destroyed && go.transform.parentTransform == null && !go.dontDestroyOnLoad) DestroyGameObject(go);
                }
            }
            Hold();
            try
            {
                if (EngineHost.CreateScene != null) EngineHost.CreateScene(name);
            }
            catch (Exception ex)
            {
                Debug.LogCaught(ex);
            }
            finally
            {
                Release();
            }
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            if (source == null && original is Component) source = ((Component)original).owner;
            if (source == null)
            {
                // A plain asset is only shallow-copied here, so its arrays, lists and class
                // instances stay shared with the original; Unity copies the asset's serialized
                // data.
                Object asset = (Object)memberwiseClone.Invoke(original, null);
                asset.name = original.name + "(Clone)";
                return asset;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Hold();
            try
            {
                GameObject copy = CloneTree(source, null, map);
                copy.name = source.name + "(Clone)";
                copy.transform.localPosition = placed ? position : source.transform.position;
                copy.transform.localRotation = placed ? rotation : source.transform.rotation;
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
                }
                return map[original];
            }
            finally
            {
                Release();
            }
        }

        private static GameObject CloneTree(GameObject source, GameObject parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject();
            go.name = source.name;
            go.isActive = source.isActive;
            go.tag = source.tag;
            go.layer = source.layer;
            map[source] = go;
            Transform from = source.transform;
            Transform to = go.transform;
            map[from] = to;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            if (parent != null)
            {
                to.parentTransform = parent.transform;
                parent.transform.children.Add(to);
            }
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.AttachComponent(copy);
                Behaviour b = c as Behaviour;
                if (b != null) ((Behaviour)copy).enabled = b.enabled;
                map[c] = copy;
            }
            foreach (Transform child in from.children)
            {
                if (!child.destroyed) CloneTree(child.owner, go, map);
            }
            return go;
        }

        private static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(object);
        }

        // Instance fields of a component class and its bases, down to the engine's own classes.
        internal static FieldInfo[] ComponentFields(Type type)
        {
            FieldInfo[] fields;
            if (componentFieldCache.TryGetValue(type, out fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                list.AddRange(t.GetFields(AnyInstance | BindingFlags.DeclaredOnly));
            }
            fields = list.ToArray();
            componentFieldCache[type] = fields;
            return fields;
        }

        private static FieldInfo[] ClassFields(Type type)
        {
            FieldInfo[] fields;
            if (classFieldCache.TryGetValue(type, out fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                list.AddRange(t.GetFields(AnyInstance | BindingFlags.DeclaredOnly));
            }
            fields = list.ToArray();
            classFieldCache[type] = fields;
            return fields;
        }

        private static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            // Every instance field is copied here, private, readonly and [NonSerialized] ones
            // included; Unity copies only serialized fields (public or [SerializeField]), so its
            // copy's other fields keep their initial values.
            foreach (FieldInfo f in ComponentFields(source.GetType()))
            {
                object value;
                if (TryCopy(f.GetValue(source), map, 0, out value)) f.SetValue(target, value);
            }
        }

        // Copies a field value as Unity's serializer would: references into the copied hierarchy point
        // to the copies, arrays/lists and [Serializable] classes are copied, plain values kept. Values the
        // serializer cannot hold (dictionaries, delegates...) are not copied: the copy keeps its own.
        private static bool TryCopy(object value, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = value;
            if (value == null || value is string) return true;
            Object obj = value as Object;
            if (obj != null)
            {
                Object mapped;
                if (map.TryGetValue(obj, out mapped)) result = mapped;
                return true;
            }
            Type type = value.GetType();
            // Structs are kept whole here, so a [Serializable] struct's array, list or object
            // fields still point to the original's data and objects; Unity copies them and remaps
            // references into the hierarchy.
            if (type.IsValueType) return true;
            if (depth > 7) return false;
            Array array = value as Array;
            if (array != null)
            {
                // Unity does not serialize multidimensional arrays, so its copy does not get the
                // original's array; here a clone of it is assigned.
                if (array.Rank != 1)
                {
                    result = array.Clone();
                    return true;
                }
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object item;
                    TryCopy(array.GetValue(i), map, depth + 1, out item);
                    copy.SetValue(item, i);
                }
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object element in (IList)value)
                {
                    object item;
                    TryCopy(element, map, depth + 1, out item);
                    copy.Add(item);
                }
                result = copy;
                return true;
            }
            string ns = type.Namespace ?? "";
            if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type) && !ns.StartsWith("System", StringComparison.Ordinal))
            {
                // The clone keeps the value's runtime type; Unity's serializer rebuilds a plain
                // field's value as its declared type, dropping a subclass's extra data.
                object copy = memberwiseClone.Invoke(value, null);
                foreach (FieldInfo f in ClassFields(type))
                {
                    object item;
                    if (TryCopy(f.GetValue(value), map, depth + 1, out item)) f.SetValue(copy, item);
                }
                result = copy;
                return true;
            }
            return false;
        }

        // ---- reset ----

        internal static void Reset()
        {
            foreach (GameObject go in scene)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            scene.Clear();
            runningScripts.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            loads.Clear();
            heldObjects.Clear();
            holdDepth = 0;
            inFrame = false;
        }
    }
}
