// Stand-in for the Unity engine's canvas, animator, audio, particle and sprite renderer components, written for this project's scripts; they draw and play nothing.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        private RenderMode _renderMode;
        private Camera _worldCamera;

        public RenderMode renderMode { get { return _renderMode; } set { _renderMode = value; } }
        public Camera worldCamera { get { return _worldCamera; } set { _worldCamera = value; } }
    }

    public class Animator : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        private float _volume = 1f;

        public float volume { get { return _volume; } set { _volume = value; } }

        // Plays nothing: no sound device here.
        public void PlayOneShot(AudioClip clip) { }
    }

    public class ParticleSystem : Component
    {
        private Color _startColor = Color.white;

        public Color startColor { get { return _startColor; } set { _startColor = value; } }
    }

    public class SpriteRenderer : Component
    {
        private Sprite _sprite;
        private Color _color = Color.white;

        public Sprite sprite { get { return _sprite; } set { _sprite = value; } }
        public Color color { get { return _color; } set { _color = value; } }
    }
}
