using UnityEngine;

/// <summary>
/// The background music on the "Music" object.
/// </summary>
public class MusicBase : MonoBehaviour
{
	public static MusicBase Instance;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		ResumeMusic();
	}

	/// <summary>
	/// Back to full volume after a silence, unless the player turned music off.
	/// </summary>
	public void ResumeMusic()
	{
		GetComponent<AudioSource>().volume = ELVOVEXGameData.Instance.IsMusic ? SoundBase.Instance.maxMusicVolume : 0f;
	}
}
