// Stand-in for the Unity engine's Transform and RectTransform (hierarchy, positions, stored angles), written for this project's scripts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform _parent;
        [NonSerialized] internal List<Transform> _children = new List<Transform>();
        internal Vector3 _localPosition;
        internal Vector3 _localEuler;
        internal Vector3 _localScale = Vector3.one;

        internal Transform() { }

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }
        public int childCount { get { return _children.Count; } }
        public Transform GetChild(int index) { return _children[index]; }
        public IEnumerator GetEnumerator() { return new List<Transform>(_children).GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, _parent)) return;
            GameObject go = _gameObject;
            bool was = go.activeInHierarchy;
            Vector3 world = position, lossy = lossyScale;
            if (_parent != null) _parent._children.Remove(this);
            _parent = null;
            if (!ReferenceEquals(p, null)) Attach(p);
            if (worldPositionStays)
            {
                position = world;
                Vector3 ps = _parent == null ? Vector3.one : _parent.lossyScale;
                _localScale = new Vector3(Div(lossy.x, ps.x), Div(lossy.y, ps.y), Div(lossy.z, ps.z));
            }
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

        public int GetSiblingIndex() { return _parent == null ? 0 : _parent._children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (_parent == null) return;
            _parent._children.Remove(this);
            _parent._children.Insert(Math.Max(0, Math.Min(index, _parent._children.Count)), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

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
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t._parent) if (t == p) return true; return false; }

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
        public Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }
        public Vector3 localEulerAngles { get { return _localEuler; } set { _localEuler = value; } }
        public Vector3 eulerAngles { get { return _parent == null ? _localEuler : _parent.eulerAngles + _localEuler; } set { _localEuler = _parent == null ? value : value - _parent.eulerAngles; } }
        public Quaternion localRotation { get { return Quaternion.Euler(_localEuler); } set { _localEuler = value.eulerAngles; } }
        public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }
        public void Rotate(Vector3 eulers) { _localEuler += eulers; }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Translate(Vector3 translation) { position += translation; }

        static float Div(float a, float b) { return b == 0f ? a : a / b; }
    }

    /// <summary>Anchors are all at the centre: anchoredPosition is the local position, rect size is sizeDelta.</summary>
    public sealed class RectTransform : Transform
    {
        internal Vector2 _sizeDelta = new Vector2(100f, 100f);
        internal Vector2 _pivot = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta { get { return _sizeDelta; } set { _sizeDelta = value; } }
        public Vector2 pivot { get { return _pivot; } set { _pivot = value; } }
        public Vector2 anchoredPosition { get { return _localPosition; } set { _localPosition = new Vector3(value.x, value.y, _localPosition.z); } }
        public Vector3 anchoredPosition3D { get { return _localPosition; } set { _localPosition = value; } }
        public Rect rect { get { return new Rect(-_sizeDelta.x * _pivot.x, -_sizeDelta.y * _pivot.y, _sizeDelta.x, _sizeDelta.y); } }
    }
}
