// Stand-in for the Unity engine's GameObject, Component, Behaviour and MonoBehaviour, written for this project's scripts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> _components = new List<Component>();
        [NonSerialized] internal bool _activeSelf = true;
        [NonSerialized] internal bool _isAsset;
        [NonSerialized] internal bool _keepOnLoad;

        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { PlayerLoop.Register(this); }
        /// <summary>An asset object (prefab template or clone under construction): no messages, not in the scene.</summary>
        internal GameObject(string name, bool asset)
        {
            _name = name;
            _isAsset = true;
            Attach(new Transform());
        }

        public Transform transform { get { return (Transform)_components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (_isAsset || _destroyed) return false;
                for (Transform t = transform; t != null; t = t._parent)
                    if (!t._gameObject._activeSelf) return false;
                return true;
            }
        }
        public bool CompareTag(string value) { return tag == value; }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            bool now = activeInHierarchy;
            if (!was && now) PlayerLoop.Activate(this);
            else if (was && !now) PlayerLoop.Deactivate(this);
        }

        void Attach(Component c)
        {
            c._gameObject = this;
            _components.Add(c);
        }

        /// <summary>Swaps the plain Transform for a RectTransform, keeping hierarchy and position.</summary>
        internal RectTransform MakeRectTransform()
        {
            Transform old = transform;
            if (old is RectTransform r) return r;
            r = new RectTransform();
            r._gameObject = this;
            r.TakeOver(old);
            _components[0] = r;
            old._destroyed = true;
            return r;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform)) return MakeRectTransform();
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (!_isAsset)
            {
                PlayerLoop._live.Add(c);
                if (activeInHierarchy) PlayerLoop.Wake(c);
            }
            return c;
        }

        public T GetComponent<T>() { foreach (Component c in _components) if (c is T t) return t; return default(T); }
        public Component GetComponent(Type type) { foreach (Component c in _components) if (type.IsInstanceOfType(c)) return c; return null; }
        public T[] GetComponents<T>() { List<T> list = new List<T>(); foreach (Component c in _components) if (c is T t) list.Add(t); return list.ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go._activeSelf) return;
            foreach (Component c in go._components) if (c is T t) list.Add(t);
            foreach (Transform child in go.transform._children) Collect(child._gameObject, includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t._parent)
            {
                T c = t._gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        /// <summary>Finds an active scene object by name or by path "a/b" ("/a" = root only).</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in PlayerLoop._objects)
            {
                if (!go.activeInHierarchy) continue;
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t._gameObject._name == parts[i]) { t = t._parent; i--; }
                if (i < 0 && (!name.StartsWith("/") || t == null)) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject _gameObject;
        [NonSerialized] internal bool _awoken, _onEnabled, _started;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject.transform; } }
        public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
        internal override string GetName() { return _gameObject._name; }
        internal override void SetName(string value) { _gameObject._name = value; }
        internal virtual bool IsEnabled { get { return true; } }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
        public bool CompareTag(string value) { return _gameObject.tag == value; }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (_gameObject == null || !_awoken || !_gameObject.activeInHierarchy) return;
                if (value) PlayerLoop.Enable(this); else PlayerLoop.Disable(this);
            }
        }
        public bool isActiveAndEnabled { get { return _enabled && _gameObject.activeInHierarchy; } }
        internal override bool IsEnabled { get { return _enabled; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartRoutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            object r = value == null ? PlayerLoop.Call(this, methodName) : PlayerLoop.Call(this, methodName, value);
            return PlayerLoop.StartRoutine(this, r as IEnumerator, methodName);
        }
        public void StopCoroutine(IEnumerator routine) { PlayerLoop.StopRoutines(this, c => ReferenceEquals(c._root, routine)); }
        public void StopCoroutine(string methodName) { PlayerLoop.StopRoutines(this, c => c._method == methodName); }
        public void StopCoroutine(Coroutine routine) { PlayerLoop.StopRoutines(this, c => ReferenceEquals(c, routine)); }
        public void StopAllCoroutines() { PlayerLoop.StopRoutines(this, c => true); }

        public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { PlayerLoop._invokes.RemoveAll(i => i.Owner == this); }
        public void CancelInvoke(string methodName) { PlayerLoop._invokes.RemoveAll(i => i.Owner == this && i.Method == methodName); }
        public bool IsInvoking(string methodName) { return PlayerLoop._invokes.Exists(i => i.Owner == this && i.Method == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }
}
