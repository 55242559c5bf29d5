/*
 * Turns rewarded-video results from the Chartboost, Unity Ads, Vungle and AdColony events into one
 * success or failure path. Each result first runs the static OnVideoComplete or OnVideoFailed
 * action, then only the most recently added callback pair, and then re-enables sound and music. On
 * success, the one-shot free-boost action runs first and is then cleared; on failure, it is
 * cleared without running.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Smpvideo listener
/// </summary>
public class ELVOVEXVideoListener : MonoBehaviour {

	public static Action OnVideoComplete;
	public static Action OnVideoFailed;
	public static Action OnVideoCompleteFreeBoostIcon;

	/// <summary>
	/// Static, so registrations outlive any single instance. Menus add a pair on enable and remove
	/// it on disable.
	/// </summary>
	private static List<VideoCallBack> ListVideoCallBack = new List<VideoCallBack>();

	#region Mono
	private void Awake()
	{
		AdsManagerEventlistener.OnChartboostVideoComplete += OnChartboostVideoComplete;
		AdsManagerEventlistener.OnChartboostVideoFailed += OnChartboostVideoFailed;
		AdsManagerEventlistener.OnUnityadsVideoComplate += OnUnityadsVideoComplate;
		AdsManagerEventlistener.OnUnityadsVideoFailed += OnUnityadsVideoFailed;
		AdsManagerEventlistener.OnVungleVideoComplete += OnVungleVideoComplete;
		AdsManagerEventlistener.OnVungleVideoFailed += OnVungleVideoFailed;
		AdsManagerEventlistener.OnAdcolonyVideoComplete += OnAdcolonyVideoComplete;
		AdsManagerEventlistener.OnAdcolonyVideoFailed += OnAdcolonyVideoFailed;
	}

	#endregion

	#region Request Video again
	void RequestVideoAgain() { 
	}
	#endregion

	#region Chartboost Video Callback
	private void OnChartboostVideoComplete()
	{
		PlayVideoSuccess();
	}
	private void OnChartboostVideoFailed()
	{
		PlayVideoFailed();
	}
	#endregion

	#region Unityads Video Callback
	private void OnUnityadsVideoComplate()
	{
		PlayVideoSuccess();
	}
	private void OnUnityadsVideoFailed()
	{
		PlayVideoFailed();
	}
	#endregion
	#region Vungle Video Callback
	private void OnVungleVideoComplete()
	{
		PlayVideoSuccess();
	}
	private void OnVungleVideoFailed()
	{
		PlayVideoFailed();
	}
	#endregion

	#region Applovin Video Callback
	private void OnApplovinVideoComplete()
	{
		PlayVideoSuccess();
	}
	private void OnApplovinVideoFailed()
	{
		PlayVideoFailed();
	}
	#endregion


	#region Adcolony Video Callback
	private void OnAdcolonyVideoComplete()
	{
		PlayVideoSuccess();
	}
	private void OnAdcolonyVideoFailed()
	{
		PlayVideoFailed();
	}
	#endregion

	#region Play Video Result
	/// <summary>
	/// Plaies the video success.
	/// </summary>
	void PlayVideoSuccess()
	{
		if (OnVideoCompleteFreeBoostIcon  != null)
		{
			OnVideoCompleteFreeBoostIcon();
			// Cleared after the call so a later video does not grant the same reward again.
			OnVideoCompleteFreeBoostIcon = null;
		}
		InvokeVideoCallBack(true);
		ResetGameSound();
		RequestVideoAgain();
	}

	/// <summary>
	/// Plaies the video failed.
	/// </summary>
	void PlayVideoFailed()
	{
		// Dropping the reward action on failure means a later success cannot pay out for this
		// failed video.
		OnVideoCompleteFreeBoostIcon = null;
		// - Invoke video callback
		InvokeVideoCallBack(false);
		ResetGameSound();
		RequestVideoAgain();
	}
	/// <summary>
	/// Resets the game sound.
	/// </summary>
	void ResetGameSound() { 
		// Each singleton is skipped when its Instance is null.
		if(SoundBase.Instance != null)
			SoundBase.Instance.EnableSound(true);
		if(MusicBase.Instance != null)
			MusicBase.Instance.ResumeMusic();
	}

	public static void AddVideoCallBack(Action onSuccess, Action onFailed)
	{
		// Pairs are compared by delegate equality, so the same methods on the same targets count
		// as a duplicate and are not added twice, including pairs with a null success action.
		bool same = false;
		foreach (VideoCallBack callback in ListVideoCallBack)
		{
			if (callback.OnVideoSuccess == onSuccess && callback.OnVideoFailed == onFailed)
			{
				same = true;
				break;
			}
		}
		if (!same)
		{
			VideoCallBack newCallBack = new VideoCallBack();
			newCallBack.OnVideoSuccess = onSuccess;
			newCallBack.OnVideoFailed = onFailed;
			ListVideoCallBack.Add(newCallBack);
		}
	}

	public static void RemoveVideoCallBack(Action onSuccess, Action onFailed)
	{
		VideoCallBack dele = null;
		foreach (VideoCallBack callback in ListVideoCallBack)
		{
			if (callback.OnVideoSuccess == onSuccess && callback.OnVideoFailed == onFailed)
			{
				dele = callback;
				break;
			}
		}
		// Only the first matching pair is removed; removing a pair that was never added does
		// nothing.
		if (dele != null)
			ListVideoCallBack.Remove(dele);
	}
	void InvokeVideoCallBack(bool isSuccess)
	{
		if (isSuccess && OnVideoComplete != null)
		{
			OnVideoComplete();
		}
		else if(!isSuccess && OnVideoFailed != null) {
			OnVideoFailed();
		}

		int count = ListVideoCallBack.Count;
		if (count == 0) return;
		// Only the last pair runs, so a newly opened menu shadows earlier ones until it removes
		// itself.
		VideoCallBack last = ListVideoCallBack[count - 1];
		if (isSuccess)
		{
			if (last.OnVideoSuccess != null)
				last.OnVideoSuccess();
		}
		else { 
			if (last.OnVideoFailed != null)
				last.OnVideoFailed();
		}

	}


	class VideoCallBack
	{
		public Action OnVideoSuccess;
		public Action OnVideoFailed;
	}
	#endregion
}
