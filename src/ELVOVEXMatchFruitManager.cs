/*
 * Relays application lifecycle events to pause listeners and to a local notification manager.
 * Starting the app creates the manager with a three-consecutive-day strategy and pauses its
 * scheduling. Going to background sends true to OnApllicationPause and restarts scheduling when
 * notifications are enabled in game data. Resuming sends false and pauses scheduling again.
 */
using System;
using UnityEngine;

public class ELVOVEXMatchFruitManager : SMPILifeCycleManagerDelegate
{

	public static Action<bool> OnApllicationPause;

	public ELVOVEXNotificationManager notificationManager;


	#region implemented abstract members of SMPILifeCycleManagerDelegate
	public void OnApplicationWillManuallyTerminate ()
	{

	}

	public void OnApplicationWillGoToBackground ()
	{
		if (OnApllicationPause != null) {
			OnApllicationPause (true);
		}

		SetNotification ();
	}

	public void OnApplicationDidStart ()
	{
		Initialize ();
		ClearNotification ();
	}

	public void OnApplicationDidResume ()
	{
		if (OnApllicationPause != null) {
			OnApllicationPause (false);
		}

		ClearNotification ();
	}
	#endregion

	private void Initialize ()
	{
		notificationManager = new ELVOVEXNotificationManager ();

		notificationManager.InitializeWithStrategy (new ELVOVEX3ConsecutiveDayStrategy ());
	}

	private void SetNotification ()
	{
		// Until OnApplicationDidStart has created the manager, background and resume calls skip
		// the notification step.
		if (notificationManager == null) {
			return;
		}

		notificationManager.getSchedulingStrategy.Pause ();


		if (ELVOVEXGameData.Instance.IsNotification) {
			notificationManager.getSchedulingStrategy.StartOrResume ();
		}
	}

	void ClearNotification ()
	{
		if (notificationManager == null) {
			return;
		}

		notificationManager.getSchedulingStrategy.Pause ();
	}

}
