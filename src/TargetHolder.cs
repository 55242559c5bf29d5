using UnityEngine;

/// <summary>
/// Static fields keep the chosen level and goal between scenes; the object itself also survives
/// scene loads.
/// </summary>
public class TargetHolder : MonoBehaviour 
{
	public static Target target;
	public static int level;

	void Start()
	{
		DontDestroyOnLoad (this);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
