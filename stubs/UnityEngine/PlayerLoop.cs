// Stand-in for the Unity engine's frame loop and message dispatch (stand-in-only PlayerLoop hooks), plus Time and Input, written for this project's scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Stand-in-only: the host or a test drives frames with Step(dt).</summary>
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> _objects = new List<GameObject>();
        internal static readonly List<Component> _live = new List<Component>();
        internal static readonly List<Coroutine> _routines = new List<Coroutine>();
        internal static readonly List<Invocation> _invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, double>> _destroys = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
        static readonly List<KeyValuePair<int, Action>> _later = new List<KeyValuePair<int, Action>>();
        static string _pendingScene;
        static int _ticks;
        internal static double _time;

        public static void RegisterScene(string name, Action builder) { _scenes[name] = builder; }
        internal static void LoadScene(string name) { _pendingScene = name; }

        public static void Step(float dt)
        {
            Time.frameCount++;
            // Unity caps Time.deltaTime at Time.maximumDeltaTime, while this stub passes dt
            // through unchanged, so Step(1f) gives a deltaTime of 1.
            Time.deltaTime = dt;
            _time += dt;
            Input.NextFrame();

            bool started = true;
            while (started)
            {
                started = false;
                foreach (Component c in _live.ToArray())
                {
                    if (c._started || !c._awoken || c._destroyed || !c.IsEnabled || !c._gameObject.activeInHierarchy) continue;
                    c._started = true;
                    started = true;
                    if (Send(c, "Start") is IEnumerator e && c is MonoBehaviour mb) StartRoutine(mb, e);
                }
            }
            // Only Update is sent here each frame: unlike Unity, this loop sends no FixedUpdate or
            // LateUpdate.
            foreach (Component c in _live.ToArray())
                if (c._started && !c._destroyed && c.IsEnabled && c._gameObject.activeInHierarchy) Send(c, "Update");

            foreach (Coroutine co in _routines.ToArray())
            {
                if (co._done) continue;
                if (co._owner._destroyed || !co._owner._gameObject.activeInHierarchy) { Finish(co); continue; }
                if (co.Ready()) Advance(co);
            }

            foreach (Invocation inv in _invokes.ToArray())
            {
                if (_time + 1e-5 >= inv.Due && _invokes.Remove(inv)) Call(inv.Owner, inv.Method);
            }

            _ticks++;
            foreach (KeyValuePair<int, Action> l in _later.FindAll(l => l.Key <= _ticks)) { _later.Remove(l); l.Value(); }
            LeanTween.Update();

            foreach (KeyValuePair<Object, double> d in _destroys.ToArray())
                if (d.Value <= _time + 1e-5) { _destroys.Remove(d); DestroyNow(d.Key); }

            if (_pendingScene != null)
            {
                string scene = _pendingScene;
                _pendingScene = null;
                Action builder;
                if (!_scenes.TryGetValue(scene, out builder)) { Debug.LogError("Scene '" + scene + "' couldn't be loaded: no builder registered"); return; }
                foreach (GameObject go in _objects.ToArray())
                    if (!go._destroyed && go.transform._parent == null && !go._keepOnLoad) DestroyNow(go);
                builder();
            }
        }

        /// <summary>For tests: drops every object and all pending work without messages; time, prefs and input start over.</summary>
        public static void ResetWorld()
        {
            foreach (GameObject go in _objects) go._destroyed = true;
            foreach (Component c in _live) c._destroyed = true;
            _objects.Clear(); _live.Clear(); _routines.Clear(); _invokes.Clear(); _destroys.Clear(); _later.Clear();
            _pendingScene = null;
            _time = 0;
            Time.frameCount = 0; Time.deltaTime = 0f;
            PlayerPrefs._cache = null;
            Input.Clear();
            Application.HasQuit = false;
            Application.LastOpenedURL = null;
            Application._reachability = null;
            Handheld.ActivityIndicatorShown = false;
        }

        /// <summary>The app goes to the background (focus lost, then pause) or comes back (pause ends, then focus).</summary>
        public static void SendApplicationPause(bool paused)
        {
            if (paused) Broadcast("OnApplicationFocus", false);
            Broadcast("OnApplicationPause", paused);
            if (!paused) Broadcast("OnApplicationFocus", true);
        }
        internal static void Broadcast(string message, params object[] args)
        {
            foreach (Component c in _live.ToArray()) if (!c._destroyed) Send(c, message, args);
        }

        // ---- objects and messages ----

        internal static void Register(GameObject go)
        {
            go._isAsset = false;
            _objects.Add(go);
            for (int i = 1; i < go._components.Count; i++) _live.Add(go._components[i]);
            foreach (Transform child in go.transform._children) Register(child._gameObject);
        }

        /// <summary>Awake (first time) then OnEnable, for a component on an active object.</summary>
        internal static void Wake(Component c)
        {
            if (!c._awoken) { c._awoken = true; Send(c, "Awake"); }
            if (!c._destroyed && c.IsEnabled && !c._onEnabled && c._gameObject.activeInHierarchy) Enable(c);
        }
        internal static void Enable(Component c) { c._onEnabled = true; Send(c, "OnEnable"); }
        internal static void Disable(Component c) { c._onEnabled = false; Send(c, "OnDisable"); }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (!c._destroyed && (!c._awoken || !c._onEnabled)) Wake(c);
            }
            foreach (Transform child in go.transform._children.ToArray())
                if (child._gameObject._activeSelf && go.activeInHierarchy) Activate(child._gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Transform child in go.transform._children.ToArray())
                if (child._gameObject._activeSelf) Deactivate(child._gameObject);
            foreach (Component c in go._components.ToArray())
            {
                if (c._onEnabled) Disable(c);
                if (c is MonoBehaviour mb) StopRoutines(mb, co => true);
            }
        }

        internal static void ScheduleDestroy(Object o, float t) { _destroys.Add(new KeyValuePair<Object, double>(o, _time + t)); }

        internal static void DestroyNow(Object o)
        {
            if (o._destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                SendDestroy(go);
                Transform t = go.transform;
                if (t._parent != null) t._parent._children.Remove(t);
                t._parent = null;
                Kill(go);
            }
            else if (o is Transform) Debug.LogError("Destroying the Transform component is not allowed.");
            else if (o is Component c)
            {
                if (c._onEnabled) Disable(c);
                if (c._awoken) Send(c, "OnDestroy");
                c._gameObject._components.Remove(c);
                KillComponent(c);
            }
            else o._destroyed = true;
        }
        static void SendDestroy(GameObject go)
        {
            foreach (Component c in go._components.ToArray()) if (c._awoken && !c._destroyed) Send(c, "OnDestroy");
            foreach (Transform child in go.transform._children.ToArray()) SendDestroy(child._gameObject);
        }
        static void Kill(GameObject go)
        {
            go._destroyed = true;
            _objects.Remove(go);
            foreach (Component c in go._components) KillComponent(c);
            foreach (Transform child in go.transform._children) Kill(child._gameObject);
        }
        static void KillComponent(Component c)
        {
            c._destroyed = true;
            _live.Remove(c);
            if (c is MonoBehaviour mb)
            {
                StopRoutines(mb, co => true);
                _invokes.RemoveAll(i => ReferenceEquals(i.Owner, mb));
            }
        }

        /// <summary>Calls a message method (any visibility, overrides included); exceptions are logged as the engine does.</summary>
        internal static object Send(Component c, string message, params object[] args)
        {
            MethodInfo m = Find(c.GetType(), message, args.Length);
            if (m == null) return null;
            try { return m.Invoke(c, args.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }
        internal static object Call(Component c, string method, params object[] args)
        {
            if (Find(c.GetType(), method, args.Length) == null) { Debug.LogError("Method " + c.GetType().Name + "." + method + " couldn't be called."); return null; }
            return Send(c, method, args);
        }
        static MethodInfo Find(Type type, string name, int argc)
        {
            string key = type.AssemblyQualifiedName + ":" + name + ":" + argc;
            MethodInfo found;
            if (_methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length == argc) { found = m; break; }
            _methods[key] = found;
            return found;
        }

        /// <summary>For the SDK stand-ins: runs the action on the next frame, as native SDKs answer asynchronously.</summary>
        internal static void Later(Action action) { _later.Add(new KeyValuePair<int, Action>(_ticks + 2, action)); }

        // ---- coroutines and invokes ----

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner._gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            _routines.Add(co);
            Advance(co);
            return co;
        }

        /// <summary>Runs the routine until its next wait.</summary>
        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co._root.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); Finish(co); return; }
            if (co._done) return;
            if (more) co.Wait(co._root.Current); else Finish(co);
        }
        static void Finish(Coroutine co) { co._done = true; _routines.Remove(co); }
        internal static void StopRoutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in _routines.ToArray())
                if (ReferenceEquals(co._owner, owner) && match(co)) Finish(co);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            _invokes.Add(new Invocation { Owner = owner, Method = method, Due = _time + time });
        }
        internal sealed class Invocation
        {
            public MonoBehaviour Owner;
            public string Method;
            public double Due;
        }
    }

    public static class Time
    {
        public static float time { get { return (float)PlayerLoop._time; } }
        public static float deltaTime { get; internal set; }
        internal static int frameCount;
    }

    public static class Input
    {
        static HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> _frame = new HashSet<KeyCode>();

        public static bool multiTouchEnabled { get; set; } = true;
        /// <summary>Stand-in-only: the key is down (and up) during the next frame.</summary>
        public static void PressKey(KeyCode key) { _pressed.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return _frame.Contains(key); }
        /// <summary>
        /// Unlike Unity, where GetKeyUp turns true on the later frame the key is released, a key
        /// given to PressKey reports down and up in the same frame.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return _frame.Contains(key); }
        internal static void NextFrame() { _frame = _pressed; _pressed = new HashSet<KeyCode>(); }
        internal static void Clear() { _pressed.Clear(); _frame.Clear(); }
    }

    public enum KeyCode
    {
        Escape = 27, A = 97
    }
}
