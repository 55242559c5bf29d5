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
        private AudioClip _clip;
        private float _volume = 1f;
        private bool _loop;
        private bool _mute;
        private bool _isPlaying;

        public AudioClip clip { get { return _clip; } set { _clip = value; } }
        public float volume { get { return _volume; } set { _volume = Mathf.Clamp01(value); } }
        public bool loop { get { return _loop; } set { _loop = value; } }
        public bool mute { get { return _mute; } set { _mute = value; } }
        public bool isPlaying { get { return _isPlaying; } }

        public void Play() { _isPlaying = _clip != null; }
        public void Stop() { _isPlaying = false; }
        public void Pause() { _isPlaying = false; }
        // Plays nothing: no sound device here.
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class ParticleSystem : Component
    {
        private Color _startColor = Color.white;
        private bool _isPlaying;

        public Color startColor { get { return _startColor; } set { _startColor = value; } }
        public bool isPlaying { get { return _isPlaying; } }

        public void Play() { _isPlaying = true; }
        public void Stop() { _isPlaying = false; }
    }

    public class Renderer : Component
    {
        private bool _enabled = true;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        private Sprite _sprite;
        private Color _color = Color.white;

        public Sprite sprite { get { return _sprite; } set { _sprite = value; } }
        public Color color { get { return _color; } set { _color = value; } }
    }
}
