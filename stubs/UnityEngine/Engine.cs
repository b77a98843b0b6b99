// The host side of the Unity stand-in: frames, object registry, lifecycle, coroutines, Invoke,
// destruction, Instantiate's copying, scenes and resources. Step, Reset, Asset, AddResource and
// AddScene are the host members that Unity itself does not have.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
        private static readonly List<Exception> errors = new List<Exception>();
        private static List<Action> laterCalls = new List<Action>();
        private static int deferDepth;
        private static bool inStep;
        private static string pendingLevel;

        /// <summary>Raised by Reset after everything is destroyed; stand-ins with static state clear it here.</summary>
        internal static event Action Resetting;

        private class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
        }

        // ---- host members ----

        /// <summary>One frame of the given length in unscaled seconds.</summary>
        public static void Step(float seconds)
        {
            if (inStep) throw new InvalidOperationException("Engine.Step is already running");
            inStep = true;
            List<Action> calls = laterCalls;
            laterCalls = new List<Action>();
            try
            {
                Time.Advance(seconds);
                RunStarts();
                RunLaterCalls(calls);
                // FixedUpdate runs exactly once per Step, and physics gets the frame's deltaTime;
                // Unity runs it zero or more times per frame at its fixed timestep.
                foreach (MonoBehaviour mb in Running()) Call(mb, "FixedUpdate", null);
                Physics.Simulate(Time.deltaTime);
                foreach (MonoBehaviour mb in Running()) Call(mb, "Update", null);
                RunInvokes();
                RunCoroutines(false);
                foreach (MonoBehaviour mb in Running()) Call(mb, "LateUpdate", null);
                RunCoroutines(true);
                RunDestroys();
                if (pendingLevel != null)
                {
                    string level = pendingLevel;
                    pendingLevel = null;
                    try { LoadNow(level); }
                    catch (Exception e) { errors.Add(e); }
                }
            }
            finally
            {
                inStep = false;
            }
            // Exceptions from game callbacks are collected and thrown here as one
            // AggregateException after the whole frame has run; Unity only logs them and carries
            // on.
            if (errors.Count > 0)
            {
                Exception first = errors[0];
                int count = errors.Count;
                errors.Clear();
                throw new AggregateException("Engine.Step: " + count + " error(s) in game callbacks; first: " + first.Message, first);
            }
        }

        /// <summary>Destroys everything as a scene change does (OnDisable, OnDestroy) and clears time, input, registries and the stand-ins' state. PlayerPrefs stay.</summary>
        public static void Reset()
        {
            foreach (GameObject go in SceneObjects()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            foreach (GameObject go in objects.ToArray()) MarkDestroyed(go);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroys.Clear();
            resources.Clear();
            scenes.Clear();
            errors.Clear();
            laterCalls.Clear();
            pendingLevel = null;
            deferDepth = 0;
            Time.ResetClock();
            Application.ResetState();
            Physics.ResetState();
            Resetting?.Invoke();
        }

        /// <summary>A prefab: never awake, never found, the source for Instantiate.</summary>
        public static GameObject Asset(string name)
        {
            return new GameObject(name, true);
        }

        /// <summary>Registers what Resources.Load(path) returns.</summary>
        public static void AddResource(string path, Object asset)
        {
            resources[path] = asset;
        }

        /// <summary>Registers a scene: Application.LoadLevel(name) runs build after clearing the old scene.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // ---- registry ----

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static bool InAsset(GameObject go)
        {
            return go.transform.root.gameObject.isAsset;
        }

        internal static List<GameObject> SceneObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in objects)
            {
                if (!go.destroyed && !InAsset(go)) list.Add(go);
            }
            return list;
        }

        internal static Object LoadResource(string path)
        {
            Object o;
            return resources.TryGetValue(path, out o) && o ? o : null;
        }

        /// <summary>Enabled MonoBehaviours on active scene objects that have had their Start.</summary>
        private static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.enableNotified && mb.started) list.Add(mb);
                }
            }
            return list;
        }

        /// <summary>Objects made by a Start get their own Start in the same pass, before physics and Update.</summary>
        private static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (GameObject go in SceneObjects())
                {
                    foreach (Component c in go.components.ToArray())
                    {
                        if (c is MonoBehaviour mb && mb.enableNotified && !mb.started && !mb.destroyed)
                        {
                            mb.started = true;
                            any = true;
                            Call(mb, "Start", null);
                        }
                    }
                }
            }
        }

        // ---- lifecycle ----

        /// <summary>Brings Awake/OnEnable/OnDisable up to date for the object's tree, or for one component.</summary>
        internal static void Refresh(GameObject go, Component only = null)
        {
            if (deferDepth > 0 || go.destroyed || InAsset(go)) return;
            if (only != null)
            {
                Reconcile(only);
                return;
            }
            foreach (GameObject g in go.Hierarchy(true))
            {
                foreach (Component c in g.components.ToArray()) Reconcile(c);
            }
        }

        private static void Reconcile(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            GameObject go = mb.gameObject;
            bool active = go.activeInHierarchy && !InAsset(go);
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
                if (mb.destroyed) return;
                active = go.activeInHierarchy;
            }
            bool on = active && mb.enabled && mb.awoken;
            if (on && !mb.enableNotified)
            {
                mb.enableNotified = true;
                Call(mb, "OnEnable", null);
            }
            else if (!on && mb.enableNotified)
            {
                mb.enableNotified = false;
                Call(mb, "OnDisable", null);
            }
            if (!go.activeInHierarchy) StopCoroutines(mb);
        }

        // ---- messages ----

        private static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.FullName + "::" + name;
            MethodInfo[] found;
            if (methodCache.TryGetValue(key, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            HashSet<string> seen = new HashSet<string>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = mi.GetParameters();
                    if (ps.Length > 1) continue;
                    string sig = ps.Length == 0 ? "" : ps[0].ParameterType.FullName;
                    if (seen.Add(sig)) list.Add(mi);
                }
            }
            found = list.ToArray();
            methodCache[key] = found;
            return found;
        }

        private static MethodInfo Pick(MethodInfo[] methods, object value)
        {
            MethodInfo zero = null;
            foreach (MethodInfo mi in methods)
            {
                ParameterInfo[] ps = mi.GetParameters();
                if (ps.Length == 0) { if (zero == null) zero = mi; continue; }
                Type pt = ps[0].ParameterType;
                if (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value)) return value == null && zero != null ? zero : mi;
            }
            return zero;
        }

        /// <summary>For stand-ins of outside services: runs the call on the next Step, after Start, never inside the caller.</summary>
        internal static void Later(Action call)
        {
            laterCalls.Add(call);
        }

        private static void RunLaterCalls(List<Action> calls)
        {
            foreach (Action call in calls)
            {
                try { call(); }
                catch (Exception e) { errors.Add(e); }
            }
        }

        /// <summary>Calls a lifecycle method or message by name; true when the component has it.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object value)
        {
            if (mb.destroyed) return false;
            MethodInfo mi = Pick(Methods(mb.GetType(), name), value);
            if (mi == null) return false;
            object[] args = mi.GetParameters().Length == 0 ? null : new object[] { value };
            try
            {
                mi.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
            return true;
        }

        private static void Report(Exception e)
        {
            // Outside a Step, a callback's exception is rethrown to the caller with its original
            // stack; Unity would log it instead.
            if (inStep) errors.Add(e);
            else ExceptionDispatchInfo.Capture(e).Throw();
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            // Unity logs an error when the object is inactive; here the coroutine silently comes
            // back already finished.
            if (routine == null || owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner == (object)owner) Finish(co);
            }
        }

        private static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        /// <summary>Runs the routine to its next yield and records what it waits for.</summary>
        private static void Advance(Coroutine co)
        {
            co.resumeAt = -1f;
            co.atEndOfFrame = false;
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Finish(co);
                Report(e);
                return;
            }
            if (!more)
            {
                Finish(co);
                return;
            }
            object y = co.routine.Current;
            co.readyFrame = Time.frameCount + 1;
            // Only WaitForSeconds (scaled time) and WaitForEndOfFrame are understood; any other
            // yielded value, a Coroutine from StartCoroutine included, resumes on the next frame,
            // where Unity would wait for it to finish.
            if (y is WaitForSeconds w)
            {
                co.resumeAt = Time.scaledTime + w.seconds;
            }
            else if (y is WaitForEndOfFrame)
            {
                co.atEndOfFrame = true;
                co.readyFrame = Time.frameCount;
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    Finish(co);
                    continue;
                }
                if (co.atEndOfFrame != endOfFrame) continue;
                if (co.resumeAt >= 0f)
                {
                    if (Time.scaledTime >= co.resumeAt) Advance(co);
                    continue;
                }
                if (Time.frameCount >= co.readyFrame) Advance(co);
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.scaledTime + time });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Exists(e => e.owner == (object)owner && e.method == method);
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e)) continue;
                if (e.owner.destroyed)
                {
                    invokes.Remove(e);
                    continue;
                }
                if (Time.scaledTime < e.due) continue;
                invokes.Remove(e);
                Call(e.owner, e.method, null);
            }
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.scaledTime + delay));
        }

        private static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> p in pendingDestroys.ToArray())
            {
                if (p.Value > Time.scaledTime + 1e-6f) continue;
                pendingDestroys.Remove(p);
                if (p.Key) DestroyNow(p.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                List<GameObject> tree = go.Hierarchy(true);
                go.transform.DetachForDestroy();
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray()) Teardown(c);
                }
                foreach (GameObject g in tree) MarkDestroyed(g);
            }
            else if (obj is Component comp)
            {
                // Throws here; Unity refuses with a logged error rather than an exception.
                if (comp is Transform) throw new InvalidOperationException("Destroying a Transform is not allowed");
                Teardown(comp);
                comp.destroyed = true;
                comp.gameObject.RemoveComponent(comp);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void Teardown(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            if (mb.enableNotified)
            {
                mb.enableNotified = false;
                Call(mb, "OnDisable", null);
            }
            if (mb.awoken) Call(mb, "OnDestroy", null);
            StopCoroutines(mb);
            CancelInvoke(mb, null);
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
        }

        // ---- scenes ----

        internal static void LoadLevel(string name)
        {
            // An unknown level throws here; Unity logs an error and loads nothing.
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Level '" + name + "' is not registered with Engine.AddScene");
            if (inStep)
            {
                pendingLevel = name;
                return;
            }
            LoadNow(name);
        }

        private static void LoadNow(string name)
        {
            foreach (GameObject go in SceneObjects())
            {
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            }
            Application.SetLoadedLevel(name);
            deferDepth++;
            try
            {
                scenes[name]();
            }
            finally
            {
                deferDepth--;
            }
            foreach (GameObject go in SceneObjects())
            {
                if (go.transform.parent == null) Refresh(go);
            }
            // Then Unity sends OnLevelWasLoaded(build index); here the index is the order scenes were added in.
            int level = new List<string>(scenes.Keys).IndexOf(name);
            foreach (GameObject go in SceneObjects()) go.Deliver("OnLevelWasLoaded", level);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            deferDepth++;
            GameObject root;
            try
            {
                root = CopyTree(source, null, map, pairs);
                foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
                root.name = source.name + "(Clone)";
                if (position.HasValue) root.transform.position = position.Value;
                if (rotation.HasValue) root.transform.rotation = rotation.Value;
            }
            finally
            {
                deferDepth--;
            }
            Refresh(root);
            return original is GameObject ? root : (Object)map[original];
        }

        private static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.name);
            map[src] = go;
            go.tag = src.tag;
            go.layer = src.layer;
            go.activeSelfFlag = src.activeSelfFlag;
            Transform t = go.transform;
            map[src.transform] = t;
            t.localPosition = src.transform.localPosition;
            t.localRotation = src.transform.localRotation;
            t.localScale = src.transform.localScale;
            if (parent != null) t.SetParentRaw(parent);
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(go);
                go.components.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in src.transform.children.ToArray())
            {
                CopyTree(child.gameObject, t, map, pairs);
            }
            return go;
        }

        private static readonly Assembly stubAssembly = typeof(Object).Assembly;

        private static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (f.DeclaringType.Assembly == stubAssembly) return true;
            // Fields declared in this stub assembly are all copied, private ones included; fields
            // of game types are copied only when public or marked SerializeField, as Unity's rule
            // for script fields.
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        private static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f)) continue;
                    object value;
                    if (CopyValue(f.GetValue(src), f.DeclaringType.Assembly == stubAssembly, map, out value)) f.SetValue(dst, value);
                }
            }
        }

        /// <summary>Copies a field value as Unity's serializer would; false when Unity would not keep it.</summary>
        private static bool CopyValue(object v, bool stubField, Dictionary<object, object> map, out object result)
        {
            result = v;
            if (v == null || v is string || v.GetType().IsValueType) return true;
            if (v is Object o)
            {
                object mapped;
                result = map.TryGetValue(o, out mapped) ? mapped : o;
                return true;
            }
            // Unity does not serialize delegates, so a game field holding one is left as the new
            // instance's constructor set it; stub fields keep the same delegate.
            if (v is Delegate) return stubField;
            // The map keeps shared and cyclic references shared in the copy; Unity's serializer
            // copies a plain class inline at each field, so two fields that pointed at one object
            // would end up with two objects.
            if (map.TryGetValue(v, out object done))
            {
                result = done;
                return true;
            }
            Type type = v.GetType();
            if (v is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                map[v] = copy;
                for (int i = 0; i < array.Length; i++)
                {
                    object item;
                    if (CopyValue(array.GetValue(i), stubField, map, out item)) copy.SetValue(item, i);
                }
                result = copy;
                return true;
            }
            if (v is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                map[v] = copy;
                foreach (object element in list)
                {
                    object item;
                    CopyValue(element, stubField, map, out item);
                    copy.Add(item);
                }
                result = copy;
                return true;
            }
            if (v is IDictionary dict)
            {
                // Unity does not serialize dictionaries, so a game field holding one is left as
                // the copy's constructor set it; only stub fields get a copied dictionary.
                if (!stubField) return false;
                IDictionary copy = (IDictionary)Activator.CreateInstance(type);
                map[v] = copy;
                foreach (DictionaryEntry e in dict)
                {
                    object key, item;
                    CopyValue(e.Key, true, map, out key);
                    CopyValue(e.Value, true, map, out item);
                    copy[key] = item;
                }
                result = copy;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) || (stubField && type.Assembly == stubAssembly))
            {
                result = CopyPlain(v, map, stubField);
                return true;
            }
            return stubField;
        }

        private static object CopyPlain(object v, Dictionary<object, object> map, bool stubField)
        {
            Type type = v.GetType();
            object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            map[v] = copy;
            for (Type t = v.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f)) continue;
                    bool stub = f.DeclaringType.Assembly == stubAssembly;
                    object value;
                    if (CopyValue(f.GetValue(v), stub, map, out value)) f.SetValue(copy, value);
                }
            }
            return copy;
        }
    }
}
