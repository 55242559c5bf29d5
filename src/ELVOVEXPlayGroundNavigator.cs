/*
 * Registers PauseGame as the navigator callback for the PLAY_GROUND state on enable. The callback
 * pauses through GUIEvents only while the level is Playing; otherwise it registers the same state
 * and callback again.
 */
using UnityEngine;

public class ELVOVEXPlayGroundNavigator : MonoBehaviour {

	#region Serialized Objects
	[SerializeField]
	private GUIEvents _guiEvent;

	[SerializeField]
	private RectTransform _buttonPuase;
	#endregion


	private void OnEnable()
	{
		SetNavigator();
	}

	public void SetNavigator() {
		ELVOVEXGameSystem.Instance._navigator.SetGameStateWithCallBack(ELVOVEXNavigator.GameState.PLAY_GROUND, PauseGame);
	}

	private void PauseGame()
	{
		if (LevelManager.THIS.gameStatus == GameState.Playing)
		{
			_guiEvent.Pause(_buttonPuase);
		}
		else {
			SetNavigator();
		}
	}
}
