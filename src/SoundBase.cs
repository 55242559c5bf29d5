using UnityEngine;

/// <summary>
/// The game's sound effects. It lives from the loading screen on, across scene loads.
/// </summary>
public class SoundBase : MonoBehaviour
{
	public static SoundBase Instance;

	public AudioSource _audioSource;
	public AudioClip click;
	public AudioClip collectIncredient;
	public AudioClip collect_bush_root;
	public AudioClip mole_appearance;
	public float maxMusicVolume = 1f;

	void Awake()
	{
		Instance = this;
		if (_audioSource == null)
		{
			_audioSource = GetComponent<AudioSource>();
			if (_audioSource == null)
			{
				_audioSource = gameObject.AddComponent<AudioSource>();
			}
		}
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		EnableSound(true);
	}

	/// <summary>
	/// Sound is heard only when enabled and the player's sound setting is on.
	/// </summary>
	public void EnableSound(bool isEnable)
	{
		_audioSource.volume = isEnable && ELVOVEXGameData.Instance.IsSound ? 1f : 0f;
	}
}
