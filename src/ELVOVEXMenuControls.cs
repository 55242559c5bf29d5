/*
 * Drives the home screen. Start sets up the navigator and help text and requests the home
 * interstitial; OnEnable logs the visit and animates the play button. The button handlers run
 * their action in the bobble animation's completion callback, so the action waits for the
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;


public class ELVOVEXMenuControls : MonoBehaviour {

	// UI LAYER
	[SerializeField]
	private RectTransform buttonPlay;
	[SerializeField]
	private Text needHelp;
	[SerializeField]
	private GameObject _quitDialog;
	void Start () {
		ELVOVEXGameSystem game = ELVOVEXGameSystem.Instance;
		game._navigator.SetCamera (Camera.main);
		game._navigator.SetGameState (ELVOVEXNavigator.GameState.HOME);
		needHelp.text =ELVOVEXGameData.Instance.gameLanguage.home_needHelp;
		game.interstitialSystem.ShowInterstitialAtHome ();

	}

	void OnEnable()
	{
		ELVOVEXGameSystem.Instance._flurryService.LogEvent ("Home Screen");
		ELVOVEXAnimationButtonExtension.Bound (buttonPlay);
	}

	/// <summary>
	/// Plays the click only when sound is on, then sends the mail and logs the event after the
	/// bobble finishes.
	/// </summary>
	public void SendMail(RectTransform button)
	{
		if(ELVOVEXGameData.Instance.IsSound)
		{
			SoundBase.Instance._audioSource.PlayOneShot(SoundBase.Instance.click);
		}

		ELVOVEXAnimationButtonExtension.AnimationBobblePlay(button,() => {
			ELVOVEXGameSystem.Instance._helpService.SendMail();
			ELVOVEXGameSystem.Instance._flurryService.LogEvent ("Home Send Mail");
		});
	}

	/// <summary>
	/// Disabling the Button stops repeated taps from starting several scene loads. Any running
	/// tween on the button is cancelled and the scale reset to one, so the bobble starts from
	/// normal size.
	/// </summary>
	public void Play(RectTransform button){
		button.GetComponent<Button>().enabled = false;
		if(LeanTween.isTweening(button.gameObject))
		{
			LeanTween.cancel(button.gameObject);
			
			button.localScale = Vector3.one;
		}

		if(ELVOVEXGameData.Instance.IsSound)
		{
			SoundBase.Instance._audioSource.PlayOneShot(SoundBase.Instance.click);
		}

		ELVOVEXAnimationButtonExtension.AnimationBobblePlay(button,() =>{
			Application.LoadLevel ("game");
		});

	}

	/// <summary>
	/// Quits after the bobble finishes, without a click sound.
	/// </summary>
	public void DoQuit(RectTransform button){
		ELVOVEXAnimationButtonExtension.AnimationBobblePlay(button,() =>{
			Singleton<ELVOVEXMatchFruitBridge>.Instance.ManuallyQuitAPP();
		});
	}

	public void ShowSnapShotList()
	{
		Prime31.PlayGameServices.showSnapshotList(10,"a",true,true);
	}
}
