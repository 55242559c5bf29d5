using UnityEngine;

/// <summary>
/// One T per game: Instance creates it on first access on its own object, kept across scene loads.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null) {
				GameObject singletonObject = new GameObject (typeof(T).Name);
				_instance = singletonObject.AddComponent<T> ();
				DontDestroyOnLoad (singletonObject);
			}
			return _instance;
		}
	}
}
