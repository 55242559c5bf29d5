// Stand-in for the Unity engine's GameObject, Component, Behaviour and MonoBehaviour, written for this project's scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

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
        /// <summary>The components of this object and those below it; inactive ones only when asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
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

        /// <summary>The first active scene object with this name.</summary>
        public static GameObject Find(string name)
        {
            // This stub matches the whole name exactly, whereas Unity's GameObject.Find also
            // accepts a path of names joined by '/'.
            foreach (GameObject go in PlayerLoop._objects) if (go._name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject _gameObject;
        [NonSerialized] internal bool _awoken, _onEnabled, _started;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject.transform; } }
        internal override string GetName() { return _gameObject._name; }
        internal override void SetName(string value) { _gameObject._name = value; }
        internal virtual bool IsEnabled { get { return true; } }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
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
                if (!_awoken || !_gameObject.activeInHierarchy) return;
                if (value) PlayerLoop.Enable(this); else PlayerLoop.Disable(this);
            }
        }
        internal override bool IsEnabled { get { return _enabled; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartRoutine(this, routine); }
        public Coroutine StartCoroutine(string methodName)
        {
            Coroutine co = PlayerLoop.StartRoutine(this, PlayerLoop.Call(this, methodName) as IEnumerator);
            if (co != null) co._methodName = methodName;
            return co;
        }
        public void StopCoroutine(IEnumerator routine) { PlayerLoop.StopRoutines(this, c => ReferenceEquals(c._root, routine)); }
        /// <summary>Stops the routines started by that name.</summary>
        public void StopCoroutine(string methodName) { PlayerLoop.StopRoutines(this, c => c._methodName == methodName); }
        public void StopAllCoroutines() { PlayerLoop.StopRoutines(this, c => true); }

        public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time); }
    }
}
