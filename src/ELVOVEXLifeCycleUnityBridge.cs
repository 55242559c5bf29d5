using UnityEngine;

/// <summary>
/// Hands the engine's start, pause and resume, and a quit asked by the game, on to the game's
/// SMPILifeCycleManagerDelegate.
/// </summary>
public abstract class ELVOVEXLifeCycleUnityBridge<T> : Singleton<T> where T : MonoBehaviour
{
	SMPILifeCycleManagerDelegate _lifeCycleManager;

	public abstract SMPILifeCycleManagerDelegate InitGameLifeCycleManager ();

	protected void Awake ()
	{
		_lifeCycleManager = InitGameLifeCycleManager ();
	}

	protected void Start ()
	{
		_lifeCycleManager.OnApplicationDidStart ();
	}

	protected void OnApplicationPause (bool isPause)
	{
		if (isPause) {
			_lifeCycleManager.OnApplicationWillGoToBackground ();
		} else {
			_lifeCycleManager.OnApplicationDidResume ();
		}
	}

	public void ManuallyQuitAPP ()
	{
		_lifeCycleManager.OnApplicationWillManuallyTerminate ();
		Application.Quit ();
	}
}
