using UnityEngine;

/// <summary>
/// Sits on each menu's root object; the menu's dialog (a child with an
/// ELVOVEXDialogAnimationController) slides in and out, and the navigator's back key closes it.
/// </summary>
public class AnimationManager : MonoBehaviour
{
	// The continue offer of PreFailed, as ELVOVEXLimitTypeControllers labels it.
	const int FAILED_BONUS_MOVES = 5;
	const int FAILED_BONUS_SECONDS = 30;

	/// <summary>
	/// Slides the dialog out (it hides this menu at the end) and pops the navigator's dialog level.
	/// </summary>
	public void CloseMenu()
	{
		ELVOVEXDialogAnimationController dialog = GetComponentInChildren<ELVOVEXDialogAnimationController>(true);
		if (dialog != null)
		{
			dialog.CloseDialog(oncomplete: null);
		}
		else
		{
			gameObject.SetActive(false);
		}
		FinishCloseMenu();
	}

	/// <summary>
	/// The menu's show animation has ended. The pre-play frame has then shown the goals long enough
	/// and closes itself.
	/// </summary>
	public void OnFinished()
	{
		if (name == "PrePlay")
		{
			CloseMenu();
		}
	}

	/// <summary>
	/// The closing work once the dialog is on its way out: the navigator leaves this dialog level,
	/// and leaving the pause menu resumes the level.
	/// </summary>
	public void FinishCloseMenu()
	{
		ELVOVEXGameSystem.Instance._navigator.ClearBackDialog();
		if (name == "MenuPause" && LevelManager.THIS != null)
		{
			LevelManager.THIS._isPause = false;
		}
	}

	/// <summary>
	/// The back key closes this menu while it is the top dialog.
	/// </summary>
	public void SetNavigator()
	{
		ELVOVEXGameSystem.Instance._navigator.SetDialogState(CloseMenu);
	}

	/// <summary>
	/// PreFailed's rewarded video: the level goes on with extra moves or seconds.
	/// </summary>
	public void DismissDialogAndGoOnFailed()
	{
		LevelManager level = LevelManager.THIS;
		level.Limit += level.limitType == LIMIT.TIME ? FAILED_BONUS_SECONDS : FAILED_BONUS_MOVES;
		level.gameStatus = GameState.Playing;
		CloseMenu();
	}
}
