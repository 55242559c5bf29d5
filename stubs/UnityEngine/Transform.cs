// Stand-in for the Unity engine's Transform and RectTransform (hierarchy, positions, stored angles), written for this project's scripts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Stores the parent link, child list, local position, Euler angles and scale as plain fields,
    /// and works out world position and scale from the parent chain. SetParent recomputes local
    /// values so the world ones hold, then fires the activation or deactivation that the move
    /// causes. TakeOver puts a new transform in an old one's place.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform _parent;
        [NonSerialized] internal List<Transform> _children = new List<Transform>();
        internal Vector3 _localPosition;
        internal Vector3 _localEuler;
        internal Vector3 _localScale = Vector3.one;

        internal Transform() { }

        public Transform parent { get { return _parent; } }
        public int childCount { get { return _children.Count; } }
        public Transform GetChild(int index) { return _children[index]; }
        public IEnumerator GetEnumerator() { return new List<Transform>(_children).GetEnumerator(); }

        /// <summary>Keeps the world position and scale, as the engine does.</summary>
        public void SetParent(Transform p)
        {
            if (ReferenceEquals(p, _parent)) return;
            GameObject go = _gameObject;
            bool was = go.activeInHierarchy;
            Vector3 world = position, lossy = lossyScale;
            if (_parent != null) _parent._children.Remove(this);
            _parent = null;
            if (!ReferenceEquals(p, null)) Attach(p);
            position = world;
            Vector3 ps = _parent == null ? Vector3.one : _parent.lossyScale;
            // Local angles stay as they were, unlike Unity, which also keeps the world rotation
            // here.
            _localScale = new Vector3(Div(lossy.x, ps.x), Div(lossy.y, ps.y), Div(lossy.z, ps.z));
            bool now = go.activeInHierarchy;
            if (!was && now) PlayerLoop.Activate(go);
            else if (was && !now) PlayerLoop.Deactivate(go);
        }
        internal void Attach(Transform p) { _parent = p; p._children.Add(this); }
        internal void TakeOver(Transform old)
        {
            _parent = old._parent;
            if (_parent != null) _parent._children[_parent._children.IndexOf(old)] = this;
            _children = old._children;
            foreach (Transform c in _children) c._parent = this;
            _localPosition = old._localPosition; _localEuler = old._localEuler; _localScale = old._localScale;
        }

        /// <summary>Path of child names "a/b", inactive children included.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t._children) if (c._gameObject._name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string n) { return Find(n); }

        // World values ignore rotation: position = parent position + parent scale * local position.
        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, _localPosition); }
            set
            {
                if (_parent == null) { _localPosition = value; return; }
                Vector3 d = value - _parent.position, s = _parent.lossyScale;
                _localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
            }
        }
        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
        Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }
        public void Rotate(Vector3 eulers) { _localEuler += eulers; }

        static float Div(float a, float b) { return b == 0f ? a : a / b; }
    }

    /// <summary>Anchors are all at the centre: anchoredPosition is the local position, rect size is sizeDelta.</summary>
    public sealed class RectTransform : Transform
    {
        internal Vector2 _sizeDelta = new Vector2(100f, 100f);

        public Vector2 sizeDelta { get { return _sizeDelta; } set { _sizeDelta = value; } }
        public Vector2 anchoredPosition { get { return _localPosition; } set { _localPosition = new Vector3(value.x, value.y, _localPosition.z); } }
        public Vector3 anchoredPosition3D { get { return _localPosition; } set { _localPosition = value; } }
        public Rect rect { get { return new Rect(-_sizeDelta.x / 2, -_sizeDelta.y / 2, _sizeDelta.x, _sizeDelta.y); } }
    }
}
