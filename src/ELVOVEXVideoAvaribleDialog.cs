/*
 * Drives a rewarded-video button inside a dialog, and its behaviour depends on the name of its
 * grandparent: PreFailed, MenuComplete or BoostShop. Enabling it registers the ad callbacks and
 * refreshes which panels are shown. A click plays a bobble animation and then either shows an ad,
 * keeping the navigator busy for three seconds, or refreshes at once. When an ad finishes on
 * PreFailed, the failed level continues; anywhere else, the bonus text is added to the gem count
 * and saved.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Fenvivan.MatchFruit;

public class ELVOVEXVideoAvaribleDialog : MonoBehaviour
{

	[SerializeField] RectTransform panel_video;
	[SerializeField] Text _gems_bonus;

	private bool isQuit;
	/// <summary>
	/// Last value sent to the gem popup; it starts false, so a first request to hide is dropped.
	/// </summary>
	private bool callShow;

	void OnEnable ()
	{
		ELVOVEXVideoListener.AddVideoCallBack (OnPlayVideoComplete, OnPlayVideoFialed);

		RefreshPanelVideo ();
	}

	void OnDisable ()
	{
		ELVOVEXVideoListener.RemoveVideoCallBack (OnPlayVideoComplete, OnPlayVideoFialed);

		if (!isQuit) {
			RefreshReward (false);
		}

	}

	void OnApplicationQuit ()
	{
		isQuit = true;
	}

	public void ShowVideoAds (RectTransform button)
	{

		SoundBase.Instance._audioSource.PlayOneShot (SoundBase.Instance.click);

		ELVOVEXGameSystem.Instance._navigator.SetBusy (true);

		Animator anim = button.GetComponent<Animator> ();
		if (anim != null) {
			anim.enabled = false;
		}

		button.AnimationBobblePlay (() => {

			ShowVideo video = ELVOVEXGameSystem.Instance.videoAds;
			if (video.ads) {
				ELVOVEXGameSystem.Instance._flurryService.LogEvent ("Video ads reward");
				video.ShowVideoAds ();

				// The busy flag clears after three seconds whether or not the ad has reported
				// back.
				ELVOVEXGameSystem.Instance.WaittingForAction (3f, () => {            //Delay Unity Video;
					ELVOVEXGameSystem.Instance._navigator.SetBusy (false);
				});
			} else {
				ResetVideoEvent ();
			}

			if (anim != null) {
				anim.enabled = true;
			}
		});

	}

	void OnPlayVideoComplete ()
	{

		if (transform.parent.parent.name == "PreFailed") {
			gameObject.GetComponentInParent<AnimationManager> ().DismissDialogAndGoOnFailed ();
		} else {
			ELVOVEXGameData gameData = ELVOVEXGameData.Instance;
			// The bonus comes from the label text, so " 5 " trims to 5 and adds five gems;
			// non-numeric text makes int.Parse throw.
			gameData.matchFruitData.game_gems += int.Parse (_gems_bonus.text.Trim ());
			gameData.saveLoadData.Save ();

			ResetVideoEvent ();
		}
	}

	void OnPlayVideoFialed ()
	{
		ResetVideoEvent ();
	}

	void ResetVideoEvent ()
	{
		ELVOVEXGameSystem.Instance._navigator.SetBusy (false);
		RefreshPanelVideo ();
	}


	void RefreshPanelVideo ()
	{

		if (transform.parent.parent.name == "MenuComplete") {
			RefreshReward (Application.internetReachability != NetworkReachability.NotReachable && ELVOVEXGameSystem.Instance.videoAds.ads);
		} else {
			RefreshReward (true);
		}

		if (Application.internetReachability != NetworkReachability.NotReachable && ELVOVEXGameSystem.Instance.videoAds.ads) {
			if (transform.parent.parent.name == "BoostShop") {

				ELVOVEXButtonPrice priceMonitor = gameObject.GetComponent<ELVOVEXButtonPrice> ();
				int gemsCost = int.Parse (priceMonitor._priceText.text.Trim ());

				// Example: a price of 30 with 20 gems shows the video panel, and a price of 30
				// with 30 gems hides it.
				if (gemsCost > ELVOVEXGameData.Instance.matchFruitData.game_gems) {
					ShowVideoPanel (true);
				} else {
					ShowVideoPanel (false);
				}

				ShowGemPopup (true);
			} else {
				ShowVideoPanel (true);

			}
		} else {
			ShowVideoPanel (false);
		}

	}


	private void ShowVideoPanel (bool isShow)
	{
		panel_video.gameObject.SetActive (isShow);
	}

	private void RefreshReward (bool isShow)
	{

		// Outside the playground state the popup is hidden, even when showing was requested.
		if (isShow && !ELVOVEXGameSystem.Instance._navigator.IsPlayGroundState) {
			isShow = false;
		}

		ShowGemPopup (isShow);
	}

	public void ShowGemPopup (bool isShow)
	{
		if (isShow == callShow) {
			return;
		}

		callShow = isShow;


		Transform gemPopInit = GameObject.Find ("CanvasGlobal").transform.Find ("GemsReward");
		if (gemPopInit != null) {
			ELVOVEXGemReward gemPop = gemPopInit.GetComponent<ELVOVEXGemReward> ();
			bool isVideo = transform.parent.parent.name != "PreFailed";
			gemPop.Show (isShow, isVideo);
		}

	}
}
