// Stand-in for the Unity engine's UI components (Text, Image, RawImage, Button, layout, scroll), written for this project's scripts; they draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { _listeners.Add(call); }
        public void RemoveListener(UnityAction call) { _listeners.Remove(call); }
        public void RemoveAllListeners() { _listeners.Clear(); }

        public void Invoke()
        {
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

        public virtual Color color { get { return _color; } set { _color = value; } }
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

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        private string _text = "";
        private int _fontSize = 14;

        public virtual string text { get { return _text; } set { _text = value ?? ""; } }
        public int fontSize { get { return _fontSize; } set { _fontSize = value; } }
    }

    public class Image : MaskableGraphic
    {
        private Sprite _sprite;
        private float _fillAmount = 1f;

        public Sprite sprite { get { return _sprite; } set { _sprite = value; } }
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
    }

    public class RawImage : MaskableGraphic
    {
        private Texture _texture;

        public Texture texture { get { return _texture; } set { _texture = value; } }
    }

    public class Selectable : MonoBehaviour
    {
        private bool _interactable = true;

        public bool interactable { get { return _interactable; } set { _interactable = value; } }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        // Per instance: a clone starts with no listeners.
        [NonSerialized] private ButtonClickedEvent _onClick;

        public ButtonClickedEvent onClick
        {
            get { return _onClick ?? (_onClick = new ButtonClickedEvent()); }
            set { _onClick = value; }
        }
    }

    public abstract class LayoutGroup : MonoBehaviour
    {
        private RectOffset _padding = new RectOffset();

        public RectOffset padding { get { return _padding; } set { _padding = value; } }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        private Vector2 _cellSize = new Vector2(100f, 100f);
        private Vector2 _spacing;
        private int _constraintCount = 2;

        public Vector2 cellSize { get { return _cellSize; } set { _cellSize = value; } }
        public Vector2 spacing { get { return _spacing; } set { _spacing = value; } }
        public int constraintCount { get { return _constraintCount; } set { _constraintCount = Math.Max(1, value); } }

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
        private RectTransform _content;
        private Vector2 _velocity;

        public RectTransform content { get { return _content; } set { _content = value; } }
        public Vector2 velocity { get { return _velocity; } set { _velocity = value; } }

        public void StopMovement() { _velocity = Vector2.zero; }
    }
}

namespace UnityEngine
{
    public class RectOffset
    {
        public int left, right, top, bottom;

        public int horizontal { get { return left + right; } }
        public int vertical { get { return top + bottom; } }
    }
}
