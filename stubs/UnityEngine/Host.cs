// Stand-in for the Unity engine: the player loop. The host (example, tests) calls Frame to advance
// one frame: pending Starts, FixedUpdates at the fixed step, Updates, coroutines, then the destroys
// and the scene load due at the end of the frame. Messages are found as Unity finds them, public or
// private, inherited ones included; an exception in one is logged and the loop goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal float resumeAt;
        internal int steppedFrame;
        internal bool done;
    }

    public static class Host
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static GameObject assetRoot;
        private static float fixedTime;
        internal static string pendingScene;
        internal static string activeScene = string.Empty;

        /// <summary>Advances the player loop by one frame of the given length in seconds.</summary>
        public static void Frame(float deltaTime)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            fixedTime += deltaTime;
            // Fixed steps run until the accumulated time is used up, with no upper bound. Unity
            // caps the time one frame may hand to FixedUpdate at Time.maximumDeltaTime, so a long
            // deltaTime gives more FixedUpdate calls here. For example, a 1-second frame with a
            // 0.02 step gives 50.
            while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedTime -= Time.fixedDeltaTime;
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (b.started && b.isActiveAndEnabled) Call(b, "FixedUpdate");
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.isActiveAndEnabled) Call(b, "Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.steppedFrame != Time.frameCount && Ready(c)) Step(c);
            coroutines.RemoveAll(c => c.done);
            foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
                if (d.Value <= Time.time + 1e-5f)
                {
                    destroyQueue.Remove(d);
                    DestroyNow(d.Key);
                }
            if (pendingScene != null)
            {
                foreach (GameObject root in roots.ToArray())
                    if (!root.keepOnLoad) DestroyNow(root);
                activeScene = pendingScene;
                pendingScene = null;
            }
        }

        /// <summary>Runs frames of the given length until the given time has passed.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-5f; t += deltaTime) Frame(deltaTime);
        }

        /// <summary>Registers an asset that Resources.Load finds at this path. Prefabs are engine
        /// data: the host builds them in code, and a registered GameObject is kept out of the scene.</summary>
        public static void AddAsset(string path, Object asset)
        {
            GameObject go = asset as GameObject;
            if (go != null)
            {
                if (assetRoot == null)
                {
                    assetRoot = new GameObject("assets");
                    assetRoot.m_Active = false;
                    roots.Remove(assetRoot);
                }
                go.transform.SetParent(assetRoot.transform, false);
            }
            assets[path] = asset;
        }

        internal static Object GetAsset(string path)
        {
            Object a;
            return assets.TryGetValue(path, out a) ? a : null;
        }

        /// <summary>Destroys every object, kept ones and assets included, as a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray()) DestroyNow(root);
            if (assetRoot != null) DestroyNow(assetRoot);
            assetRoot = null;
            assets.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            activeScene = string.Empty;
            Input.mousePosition = Vector3.zero;
        }

        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            string key = type.FullName + ":" + name + ":" + paramCount;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length == paramCount) { found = m; break; }
            methods[key] = found;
            return found;
        }

        internal static void Call(MonoBehaviour b, string message)
        {
            MethodInfo m = FindMethod(b.GetType(), message, 0);
            if (m == null) return;
            object res = Invoke(m, b, null);
            if (res is IEnumerator routine) b.StartCoroutine(routine);
        }

        private static object Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void Send(GameObject go, string method, object value, bool hasValue, bool requireReceiver = true)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = FindMethod(c.GetType(), method, hasValue ? 1 : 0) ?? FindMethod(c.GetType(), method, hasValue ? 0 : 1);
                if (m == null) continue;
                received = true;
                Invoke(m, c, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!received && requireReceiver) Debug.LogError("SendMessage " + method + " has no receiver on " + go.name);
        }

        internal static Component CreateComponent(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            // As the engine deserializes a script, its serialized strings and arrays are never null.
            foreach (FieldInfo f in SerializedFields(type))
            {
                if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, string.Empty);
                else if (f.FieldType.IsArray && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            }
            go.components.Add(c);
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            return c;
        }

        /// <summary>Awake, then OnEnable, when the object is active.</summary>
        internal static void Wake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && c.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void ActivityChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            foreach (GameObject o in Subtree(go, true))
            {
                if (o.activeInHierarchy != now) continue;
                foreach (Component c in o.components.ToArray())
                {
                    if (now) Wake(c);
                    else if (c is MonoBehaviour mb && mb.awoken && mb.enabled && !mb.destroyed) Call(mb, "OnDisable");
                }
            }
        }

        private static List<GameObject> Subtree(GameObject go, bool activeOnly = false)
        {
            List<GameObject> list = new List<GameObject> { go };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform t in list[i].transform.children)
                    if (!activeOnly || t.gameObject.m_Active) list.Add(t.gameObject);
            return list;
        }

        internal static void QueueDestroy(Object obj, float at)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, at));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go == null && comp == null)
            {
                obj.destroyed = true;
                return;
            }
            List<GameObject> all = go != null ? Subtree(go) : new List<GameObject>();
            List<Component> comps = new List<Component>();
            if (go != null)
                foreach (GameObject o in all) comps.AddRange(o.components);
            else
                comps.Add(comp);
            foreach (Component c in comps)
                if (c is MonoBehaviour mb && mb.awoken && mb.isActiveAndEnabled) Call(mb, "OnDisable");
            foreach (Component c in comps)
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
            foreach (Component c in comps)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb) behaviours.Remove(mb);
            }
            coroutines.RemoveAll(c => c.owner.destroyed);
            if (go == null)
            {
                comp.gameObject.components.Remove(comp);
                return;
            }
            foreach (GameObject o in all) o.destroyed = true;
            if (go.transform.parentInternal != null) go.transform.parentInternal.children.Remove(go.transform);
            else roots.Remove(go);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        private static bool Ready(Coroutine c)
        {
            if (c.owner == null || !c.owner.gameObject.activeInHierarchy)
            {
                c.done = true;
                return false;
            }
            if (c.waitFor is WaitForSeconds) return Time.time + 1e-5f >= c.resumeAt;
            if (c.waitFor is CustomYieldInstruction y) return !y.keepWaiting;
            if (c.waitFor is Coroutine inner) return inner.done;
            return true;
        }

        private static void Step(Coroutine c)
        {
            c.steppedFrame = Time.frameCount;
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                c.done = true;
                return;
            }
            c.waitFor = c.routine.Current;
            if (c.waitFor is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
            if (c.waitFor is IEnumerator nested) c.waitFor = StartCoroutine(c.owner, nested);
        }

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject src = original is Component oc ? oc.gameObject : original as GameObject;
            if (src == null) throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(src, null, map);
            clone.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    foreach (FieldInfo f in SerializedFields(c.GetType()))
                        f.SetValue(pair.Value, Remap(f.GetValue(c), map));
            roots.Add(clone);
            if (parent != null)
            {
                clone.transform.parentInternal = parent;
                parent.children.Add(clone.transform);
                roots.Remove(clone);
            }
            if (clone.activeInHierarchy) ActivityChanged(clone, false);
            return map[original];
        }

        private static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : null);
            roots.Remove(go);
            go.m_Active = src.m_Active;
            go.transform.CopyFrom(src.transform);
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent != null)
            {
                go.transform.parentInternal = parent;
                parent.children.Add(go.transform);
            }
            foreach (Component c in src.components)
                if (!(c is Transform) && !c.destroyed) map[c] = CreateComponent(go, c.GetType());
            foreach (Transform child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            // Lists and arrays are rebuilt, but any other value, including an instance of a plain
            // class, passes through as it is. A clone therefore shares such nested objects with
            // its original, whereas Unity's Instantiate copies [Serializable] class fields by
            // value.
            if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        /// <summary>The fields the engine serializes: public or [SerializeField], not delegates,
        /// events or dictionaries.</summary>
        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    Type ft = f.FieldType;
                    if (typeof(Delegate).IsAssignableFrom(ft) || typeof(Events.UnityEventBase).IsAssignableFrom(ft)) continue;
                    if (ft.IsGenericType && ft.GetGenericTypeDefinition() != typeof(List<>)) continue;
                    yield return f;
                }
        }
    }
}
