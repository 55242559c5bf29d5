/*
 * Button handlers that play a click sound and open panels under CanvasGlobal; the RectTransform
 * overloads first mark the navigator busy and open their panel only after the button's bobble
 * animation finishes.
 */
using UnityEngine;

public class GUIEvents : MonoBehaviour {
	
	static System.Action allFailDownloadImgAction;
	static System.Action allDownloadImgCompleteAction;
	
	void Start() {
	
	}
	
	public void Settings()
	{
		SoundBase.Instance._audioSource.PlayOneShot(SoundBase.Instance.click);
		GameObject.Find("CanvasGlobal").transform.Find("Settings").gameObject.SetActive(true);
	}
	
	public void Settings(RectTransform button)
	{
		ELVOVEXGameSystem.Instance._navigator.SetBusy(true);
		SoundBase.Instance._audioSource.PlayOneShot(SoundBase.Instance.click);
		button.AnimationBobblePlay(() => {
			GameObject.Find("CanvasGlobal").transform.Find("Settings").gameObject.SetActive(true);
		});
	}


	public void Pause(RectTransform button)
	{
		LevelManager levelManager = LevelManager.THIS;
		// Pause only applies while play is active with no match check or dialog in progress;
		// otherwise the press does nothing.
		if ( levelManager.gameStatus == GameState.Playing && !levelManager.isCheckingMatch && !levelManager._isDialogShow ) {
			// The pause flag is set at once, before the menu appears.
			levelManager._isPause = true;
			ELVOVEXGameSystem.Instance._navigator.SetBusy(true);
			SoundBase.Instance._audioSource.PlayOneShot(SoundBase.Instance.click);
			button.AnimationBobblePlay(() => {
				GameObject.Find("CanvasGlobal").transform.Find("MenuPause").gameObject.SetActive(true);
			});
		}
	}
	
	public void FaceBookLogin()
	{
		InitScript.Instance.CallFBLogin();
	}

	public void Share()
	{
	}
}
