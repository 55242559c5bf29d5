// Stand-in for the Unity engine's UI components (Text, Image, RawImage, Button, layout, scroll), written for this project's scripts; they draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();
        // The persistent calls a prefab gives (see UI.Button), run before the listeners added in code.
        internal UnityAction _persistent;

        public void AddListener(UnityAction call) { _listeners.Add(call); }

        public void Invoke()
        {
            _persistent?.Invoke();
            // A listener may add or remove listeners while the event runs.
            foreach (UnityAction call in _listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public abstract class Graphic : MonoBehaviour
    {
        private Color _color = Color.white;

        public Color color { get { return _color; } set { _color = value; } }
        /// <summary>A UI element always sits on a RectTransform; a plain Transform is swapped for one.</summary>
        public RectTransform rectTransform
        {
            get
            {
                RectTransform rt = transform as RectTransform;
                return rt != null ? rt : gameObject.AddComponent<RectTransform>();
            }
        }

        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
    }

    public class Text : Graphic
    {
        private string _text = "";
        private int _fontSize = 14;

        public virtual string text { get { return _text; } set { _text = value ?? ""; } }
        public int fontSize { get { return _fontSize; } set { _fontSize = value; } }
    }

    public class Image : Graphic
    {
        private Sprite _sprite;

        public Sprite sprite { get { return _sprite; } set { _sprite = value; } }
    }

    public class RawImage : Graphic
    {
        private Texture2D _texture;

        public Texture2D texture { get { return _texture; } set { _texture = value; } }
    }

    public class Button : MonoBehaviour
    {
        private bool _interactable = true;

        public bool interactable { get { return _interactable; } set { _interactable = value; } }

        public class ButtonClickedEvent : UnityEvent { }

        // Per instance: a clone starts with no listeners.
        [NonSerialized] private ButtonClickedEvent _onClick;
        // Persistent calls from a prefab file (Resources): a component's method with one object argument.
        // Instantiate copies them, so a clone calls its own objects.
        private List<Object> _callTargets = new List<Object>(), _callArguments = new List<Object>();
        private List<System.Reflection.MethodInfo> _callMethods = new List<System.Reflection.MethodInfo>();

        public ButtonClickedEvent onClick { get { return _onClick ?? (_onClick = new ButtonClickedEvent { _persistent = CallPersistent }); } }

        internal void AddPersistentCall(Object target, System.Reflection.MethodInfo method, Object argument)
        {
            _callTargets.Add(target);
            _callMethods.Add(method);
            _callArguments.Add(argument);
        }

        void CallPersistent()
        {
            for (int i = 0; i < _callMethods.Count; i++) _callMethods[i].Invoke(_callTargets[i], new object[] { _callArguments[i] });
        }
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        private RectOffset _padding = new RectOffset();
        private Vector2 _cellSize = new Vector2(100f, 100f);
        private Vector2 _spacing;
        private int _constraintCount = 2;

        public RectOffset padding { get { return _padding; } }
        public Vector2 cellSize { get { return _cellSize; } }
        public Vector2 spacing { get { return _spacing; } set { _spacing = value; } }
        public int constraintCount { get { return _constraintCount; } set { _constraintCount = value; } }

        // Each frame the active children fill columns of constraintCount rows, from the top left.
        void Update()
        {
            int i = 0;
            foreach (Transform child in transform)
            {
                if (!child.gameObject.activeSelf || !(child is RectTransform rect)) continue;
                rect.anchoredPosition = new Vector2(padding.left + (i / _constraintCount) * (_cellSize.x + _spacing.x),
                    -padding.top - (i % _constraintCount) * (_cellSize.y + _spacing.y));
                i++;
            }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        // Nothing scrolls here, so there is no movement to stop.
        public void StopMovement() { }
    }
}

namespace UnityEngine
{
    public class RectOffset
    {
        public int left, top, bottom;
    }
}
