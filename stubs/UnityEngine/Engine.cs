// The frame loop of the Unity stand-in, written for this project: it calls the game's
// MonoBehaviours by name in Unity's order, runs coroutines and Invoke, defers Destroy to the end of
// the frame, and clones hierarchies for Instantiate. The host calls Engine.Frame() once per 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object target, float time)> pendingDestroys = new List<(Object, float)>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Where the game's logs and the stand-ins' reports go; the host prints them.</summary>
        public static Action<string> Output = Console.WriteLine;
        public static bool QuitRequested;

        class InvokeEntry { public MonoBehaviour owner; public string method; public float time, repeat; }

        public static void Report(string text) => Output(text);

        public static IEnumerable<Object> AllObjects()
        {
            var list = new List<Object>();
            foreach (var root in roots.ToArray()) Walk(root, g => true, g => { list.Add(g); list.AddRange(g.components); });
            return list;
        }

        /// <summary>Visits g and, while enter says so, its descendants, in child order.</summary>
        internal static void Walk(GameObject g, Func<GameObject, bool> enter, Action<GameObject> visit)
        {
            if (!enter(g)) return;
            visit(g);
            foreach (var child in g.transform.children.ToArray()) Walk(child.gameObject, enter, visit);
        }

        public static string PathOf(GameObject g)
        {
            var t = g.transform;
            return t.parentTransform == null ? g.name : PathOf(t.parentTransform.gameObject) + "/" + g.name;
        }

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount);
            }
            return methods[key] = m;
        }

        /// <summary>Calls a message method by name; an exception is logged and the frame goes on.</summary>
        internal static void Call(Behaviour b, string name)
        {
            var m = FindMethod(b.GetType(), name, 0);
            if (m == null) return;
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
        }

        internal static void Awaken(Component c)
        {
            if (!(c is Behaviour b) || b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.enabledCalled && b.go.activeInHierarchy && !b.destroyed) SetEnabledState(b, true);
        }

        internal static void SetEnabledState(Behaviour b, bool on)
        {
            if (b.enabledCalled == on) return;
            b.enabledCalled = on;
            Call(b, on ? "OnEnable" : "OnDisable");
        }

        /// <summary>Runs Awake/OnEnable or OnDisable below g after its activeInHierarchy may have changed.</summary>
        internal static void ActivationChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (was == now) return;
            if (now)
            {
                Walk(g, x => x.activeSelf, x =>
                {
                    foreach (var c in x.components.ToArray()) if (x.activeInHierarchy) Awaken(c);
                });
            }
            else
            {
                Walk(g, x => x.activeSelf || x == g, x =>
                {
                    foreach (var c in x.components.OfType<Behaviour>().ToArray())
                    {
                        if (c.enabledCalled) SetEnabledState(c, false);
                        if (c is MonoBehaviour mb) StopCoroutines(mb, r => true);
                    }
                });
            }
        }

        internal static void DestroyLater(Object o, float delay)
        {
            pendingDestroys.Add((o, Time.time + delay));
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in g.components.ToArray().Reverse()) DestroyComponent(c);
                if (g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
                roots.Remove(g);
                g.destroyed = true;
            }
            else if (o is Transform t)
            {
                // Destroying a Transform here destroys its whole GameObject. Unity refuses to
                // destroy a Transform component and logs an error instead.
                DestroyNow(t.gameObject);
            }
            else if (o is Component c)
            {
                DestroyComponent(c);
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.enabledCalled) SetEnabledState(b, false);
                if (b is MonoBehaviour mb) StopCoroutines(mb, r => true);
                if (b.awoken) Call(b, "OnDestroy");
            }
            c.destroyed = true;
            if (c is MonoBehaviour m) behaviours.Remove(m);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, (Vector3 pos, Quaternion rot)? place)
        {
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            // Unity's Instantiate returns a new copy of a plain asset such as a material or
            // ScriptableObject, but here the very same object comes back.
            if (source == null) return original; // assets are shared, as the game never edits a copy
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            }
            var t = copy.transform;
            if (parent != null)
            {
                roots.Remove(copy);
                t.parentTransform = parent;
                parent.children.Add(t);
                if (worldPositionStays && place == null)
                {
                    t.position = source.transform.position;
                    t.rotation = source.transform.rotation;
                }
            }
            if (place != null)
            {
                t.position = place.Value.pos;
                t.rotation = place.Value.rot;
            }
            foreach (var c in map.Values.OfType<Component>()) Register(c);
            if (copy.activeInHierarchy) ActivationChanged(copy, false);
            return map[original is Component ? original : source];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.activeSelfValue = source.activeSelfValue;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Skip(1))
            {
                if (c.destroyed) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.go = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in source.transform.children)
            {
                var childCopy = CloneTree(child.gameObject, map);
                roots.Remove(childCopy);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) return false;
            var t = f.FieldType;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>)) return false;
            return true;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (Serialized(f)) yield return f;
                }
            }
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(from.GetType()))
            {
                var t = f.FieldType;
                bool plain = t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray
                    || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || t.IsSerializable;
                if (plain) f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList list when v.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var item in list) copy.Add(CopyValue(item, map));
                    return copy;
            }
            var type = v.GetType();
            if (type.IsValueType || !type.IsSerializable) return v;
            var clone = Activator.CreateInstance(type, true);
            CopyFields(v, clone, map);
            return clone;
        }

        // ---- Coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine, methodName);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.owner == (object)owner && which(c)) Finish(c);
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        static void Advance(Coroutine c)
        {
            c.wait = Coroutine.Wait.None;
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) Finish(c);
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        c.stack.Push(nested);
                        continue;
                    case WaitForSeconds w:
                        c.wait = Coroutine.Wait.Time;
                        c.until = Time.time + w.seconds;
                        return;
                    case WaitForEndOfFrame _:
                        c.wait = Coroutine.Wait.EndOfFrame;
                        return;
                    case Coroutine other:
                        c.wait = Coroutine.Wait.Other;
                        c.other = other;
                        return;
                    default:
                        c.wait = Coroutine.Wait.Frame;
                        c.frame = Time.frameCount + 1;
                        return;
                }
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                bool ready = endOfFrame ? c.wait == Coroutine.Wait.EndOfFrame : c.wait switch
                {
                    Coroutine.Wait.Frame => Time.frameCount >= c.frame,
                    Coroutine.Wait.Time => Time.time >= c.until,
                    Coroutine.Wait.Other => c.other == null || c.other.done,
                    _ => false
                };
                if (ready) Advance(c);
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + delay, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method) => invokes.Any(i => i.owner == (object)owner && i.method == method);

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.owner == null) { invokes.Remove(i); continue; }
                if (Time.time < i.time) continue;
                if (i.repeat > 0) i.time += i.repeat; else invokes.Remove(i);
                Call(i.owner, i.method);
            }
        }

        // ---- The frame ----

        static void Each(string message)
        {
            foreach (var b in behaviours.ToArray())
            {
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, message);
            }
        }

        /// <summary>Runs one frame of 1/60 s in Unity's order.</summary>
        public static void Frame()
        {
            Time.Advance();
            foreach (var b in behaviours.ToArray())
            {
                if (!b.started && b.awoken && b.isActiveAndEnabled && !b.destroyed)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            // FixedUpdate runs exactly once per frame here, just before Update. Unity runs it on
            // its own fixed timestep, so a Unity frame may see no FixedUpdate or several.
            Each("FixedUpdate");
            Each("Update");
            RunInvokes();
            RunCoroutines(false);
            Each("LateUpdate");
            try { DG.Tweening.DOTween.ManualUpdate(Time.deltaTime, Time.unscaledDeltaTime); }
            catch (Exception e) { Debug.LogException(e); }
            RunCoroutines(true);
            foreach (var d in pendingDestroys.ToArray())
            {
                if (d.time > Time.time) continue;
                pendingDestroys.Remove(d);
                DestroyNow(d.target);
            }
            Input.EndFrame();
            PlayerPrefs.SaveIfChanged();
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { None, Frame, Time, EndOfFrame, Other }
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly string methodName;
        internal bool done;
        internal Wait wait;
        internal int frame;
        internal float until;
        internal Coroutine other;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            stack.Push(routine);
        }
        internal bool Contains(IEnumerator routine) => stack.Contains(routine);
    }
}
