// Stand-in for the Unity engine's player loop, scenes and Instantiate (UnityEngine), plus the host part that
// is not Unity's (class Engine): the example and the tests build scenes and run frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public double at; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<(int frame, Action action)> later = new List<(int, Action)>();
        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static List<GameObject> pendingWake;
        internal static bool building => pendingWake != null;
        private static bool inFrame;
        private static int? sceneToLoad;
        internal static int activeScene = -1;

        /// <summary>Debug.Log output since the last Reset.</summary>
        public static readonly List<string> Logs = new List<string>();
        /// <summary>Raised each frame after the coroutines and Invokes (the tween stand-in runs on it).</summary>
        public static event Action OnUpdate;
        /// <summary>Raised by Reset, so stand-ins can clear their static state.</summary>
        public static event Action OnReset;

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear(); toDestroy.Clear(); coroutines.Clear(); invokes.Clear(); later.Clear(); scenes.Clear();
            sceneToLoad = null; activeScene = -1; inFrame = false; pendingWake = null;
            Time.Reset(); Logs.Clear(); Screen.orientation = ScreenOrientation.Portrait; AudioSource.played.Clear(); Physics2D.touching.Clear();
            SceneManager.ClearHandlers(); PlayerPrefs.Reload();
            OnReset?.Invoke();
        }

        public static void AddScene(int buildIndex, Action build) => scenes[buildIndex] = build;

        /// <summary>Runs build as a scene: what it creates gets Awake and OnEnable after it returns.</summary>
        public static void Build(Action build)
        {
            var outer = pendingWake;
            var created = pendingWake = new List<GameObject>();
            try { build(); }
            finally { pendingWake = outer; }
            if (building) { outer.AddRange(created); return; }
            foreach (GameObject go in created)
                if (go.inScene && go.activeInHierarchy)
                    go.components.ToList().ForEach(Wake);
            if (!inFrame) Flush();
        }

        public static void LoadScene(int buildIndex)
        {
            if (inFrame) sceneToLoad = buildIndex;
            else DoLoad(buildIndex);
        }

        private static void DoLoad(int buildIndex)
        {
            foreach (GameObject go in objects.ToList())
                if (go.inScene && go.transform.parent == null && !go.keep) DestroyNow(go);
            activeScene = buildIndex;
            Build(scenes[buildIndex]);
            SceneManager.Loaded(buildIndex);
        }

        public static GameObject Template(string name, Transform parent = null)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            else go.template = true;
            return go;
        }

        public static void Set(object target, string field, object value)
        {
            FieldInfo f = Field(target.GetType(), field);
            f.SetValue(target, value is IConvertible && f.FieldType.IsPrimitive ? Convert.ChangeType(value, f.FieldType) : value);
        }

        public static T Get<T>(object target, string field) => (T)Field(target.GetType(), field).GetValue(target);

        private static FieldInfo Field(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            throw new MissingFieldException(type.Name, name);
        }

        /// <summary>Runs action on the next frame, as an answer from a service would come.</summary>
        public static void NextFrame(Action action) => later.Add((Time.frameCount, action));

        /// <summary>Sends a message such as OnApplicationPause to every live MonoBehaviour.</summary>
        public static void Send(string message, object arg = null) => Behaviours().ForEach(b => Send(b, message, arg));

        public static void Seconds(float seconds) => Frames((int)Math.Ceiling(seconds / 0.02f - 1e-4));

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        private static void Frame()
        {
            inFrame = true;
            Time.Advance();
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
            if (Time.timeScale > 0)
            {
                // FixedUpdate and the physics step run exactly once a frame, on its deltaTime,
                // while Unity runs as many fixedDeltaTime steps as elapsed time holds, possibly
                // none or several.
                Phase("FixedUpdate");
                Physics2D.Step(Time.deltaTime);
                RunCoroutines(co => co.waitFor is WaitForFixedUpdate);
            }
            Phase("Update");
            foreach (ParticleSystem ps in Live().Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<ParticleSystem>().ToList())
                ps.Age(Time.deltaTime);
            RunCoroutines(co => co.frame < Time.frameCount && co.waitFor switch
            {
                WaitForSeconds _ => Time.now + 1e-5 >= co.until,
                CustomYieldInstruction c => !c.keepWaiting,
                Coroutine c => c.done,
                WaitForFixedUpdate _ => false,
                WaitForEndOfFrame _ => false,
                _ => true
            });
            foreach (Invocation inv in invokes.ToList())
            {
                if (!invokes.Contains(inv)) continue;
                if (!inv.owner || !inv.owner.isActiveAndEnabled) invokes.Remove(inv);
                else if (Time.now + 1e-5 >= inv.at) { invokes.Remove(inv); Send(inv.owner, inv.method); }
            }
            foreach (var entry in later.Where(l => l.frame < Time.frameCount).ToList())
            {
                later.Remove(entry);
                entry.action();
            }
            OnUpdate?.Invoke();
            Phase("LateUpdate");
            RunCoroutines(co => co.waitFor is WaitForEndOfFrame);
            Flush();
            inFrame = false;
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                DoLoad(index);
            }
        }

        private static void Phase(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (Live(b)) Send(b, message);
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(o => o.inScene).ToList();

        private static List<MonoBehaviour> Behaviours() =>
            Live().Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<MonoBehaviour>()
                .Where(b => b.awoken && b.enabled).ToList();

        private static bool Live(Behaviour b) => !b.destroyed && b.isActiveAndEnabled && b.go.inScene;

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            pendingWake?.Add(go);
        }

        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b) || b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.onEnabled && !b.destroyed && b.isActiveAndEnabled) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            b.onEnabled = true;
            Send(b, "OnEnable");
        }

        private static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));

        internal static void Activate(GameObject go)
        {
            if (!go.inScene || building || !go.activeInHierarchy) return;
            foreach (GameObject o in Tree(go).ToList())
                if (o.activeInHierarchy) o.components.ToList().ForEach(Wake);
        }

        internal static void Deactivate(GameObject go)
        {
            if (!go.inScene || !go.activeInHierarchy) return;
            foreach (GameObject o in Tree(go).ToList())
                foreach (Behaviour b in o.components.OfType<Behaviour>().ToList())
                {
                    coroutines.ForEach(co => { if (co.owner == b) co.done = true; });
                    if (b.onEnabled) { b.onEnabled = false; Send(b, "OnDisable"); }
                }
        }

        internal static void Send(Component target, string message, object arg = null)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
                methods[(type, message)] = m;
            }
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        private static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); co.done = true; return; }
                if (!moved)
                {
                    co.stack.Pop();
                    co.done = co.stack.Count == 0;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitFor = current;
                co.frame = Time.frameCount;
                if (current is WaitForSeconds w) co.until = Time.now + w.seconds;
                return;
            }
        }

        private static void RunCoroutines(Func<Coroutine, bool> ready)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done) continue;
                if (!co.owner || !co.owner.go.inScene || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (ready(co)) Step(co);
            }
            coroutines.RemoveAll(co => co.done);
        }

        private static void Flush()
        {
            foreach (Object o in toDestroy.ToList())
                if (o.destroyAt <= Time.now + 1e-5)
                {
                    toDestroy.Remove(o);
                    DestroyNow(o);
                }
        }

        private static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                Physics2D.Leave(go);
                go.transform.children.ToList().ForEach(t => DestroyNow(t.gameObject));
                go.components.ToList().ForEach(DestroyNow);
                go.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
                return;
            }
            if (o is Behaviour b)
            {
                if (b.onEnabled) { b.onEnabled = false; Send(b, "OnDisable"); }
                if (b.awoken) Send(b, "OnDestroy");
                coroutines.ForEach(co => { if (co.owner == b) co.done = true; });
                invokes.RemoveAll(i => i.owner == b);
            }
            o.destroyed = true;
            if (o is Component c && !(o is Transform)) c.go.components.Remove(c);
        }
    }

    /// <summary>Instantiate: copies a hierarchy with its components' serialized fields, as Unity does.</summary>
    internal static class Cloner
    {
        private static readonly object Skip = new object();

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map, null);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            Engine.Activate(copy);
            return original is GameObject ? (T)(Object)copy : (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map, Transform parent)
        {
            var go = new GameObject(source.name) { tag = source.tag, selfActive = source.selfActive };
            map[source] = go;
            map[source.transform] = go.transform;
            Transform from = source.transform, to = go.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            if (parent != null) to.SetParent(parent, false);
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.go = go;
                go.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in from.children)
                CopyTree(child.gameObject, map, to);
            return go;
        }

        private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).SetEnabledQuietly(b.enabled);
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                CopyDeclared(t, from, to, map);
        }

        private static void CopyDeclared(Type t, object from, object to, Dictionary<object, object> map)
        {
            bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                // Readonly fields pass these checks and are copied here, though Unity's serializer
                // skips them and leaves a clone's readonly fields as its constructor sets them.
                if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                object value = Copy(f.GetValue(from), map);
                if (value != Skip) f.SetValue(to, value);
            }
        }

        private static object Copy(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object u) return map.TryGetValue(u, out object mapped) ? mapped : u;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is decimal) return value;
            if (value is Array array)
            {
                Array result = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(Copy(array.GetValue(i), map), i);
                return result;
            }
            if (value is IList list && t.IsGenericType)
            {
                var result = (IList)Activator.CreateInstance(t);
                foreach (object item in list) result.Add(Copy(item, map));
                return result;
            }
            // Dictionaries are copied here, though Unity's serializer skips them, so in Unity a
            // clone's dictionary field keeps what its initializer gives.
            if (value is IDictionary dict)
            {
                var result = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in dict) result[e.Key] = Copy(e.Value, map);
                return result;
            }
            // System value types such as DateTime or Guid are copied as they are, though Unity's
            // serializer skips them and a Unity clone keeps their initial values.
            if (t.IsValueType && t.Namespace != null && (t.Namespace.StartsWith("System") || t.Namespace.StartsWith("UnityEngine"))) return value;
            if (!t.IsDefined(typeof(SerializableAttribute), false)) return Skip;
            object copy = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) == null
                ? RuntimeHelpers.GetUninitializedObject(t) : Activator.CreateInstance(t, true);
            for (Type b = t; b != null && b != typeof(object) && b != typeof(ValueType); b = b.BaseType)
                CopyDeclared(b, value, copy, map);
            return copy;
        }
    }
}
