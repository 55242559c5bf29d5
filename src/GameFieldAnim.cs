/*
 * When the game field animation ends, shows the in-game tutorial for the current level if an entry
 * matches it and saved data still marks it available, then sets the game state to Playing.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameFieldAnim : MonoBehaviour
{
	private ELVOVEXInGameTutorial _inGameTutorial;

	void Start () {
		_inGameTutorial = GameObject.Find("Level").GetComponent<ELVOVEXInGameTutorial>();
	}

	void EndAnimGamField ()
	{
		ShowInGameTutorial();
	}

	void ShowInGameTutorial ()
	{
		// Takes the first entry whose level number matches the current level; the break stops
		// after one is shown.
		for (int i=0; i<_inGameTutorial._tutorial.Length; i++) {
			if ( _inGameTutorial._tutorial[i]._levelNumber == LevelManager.THIS.currentLevel && ELVOVEXGameData.Instance.saveLoadData.LoadInGameTutorialAvailableWithLevel(LevelManager.THIS.currentLevel) ) {
				GameObject inGameTutorial = GameObject.Find("CanvasGlobal").transform.Find("InGameTutorial").gameObject;
				ELVOVEXInGameTutorialMenu menu = inGameTutorial.GetComponent<ELVOVEXInGameTutorialMenu>();

				// The entry at array index 1 gets a 450-unit-tall image; every other entry uses
				// 280.
				if ( i == 1 ) {
					Vector2 size = menu._imgTutorial.rectTransform.sizeDelta;
					size.y = 450;
					menu._imgTutorial.rectTransform.sizeDelta = size;
				} else {
					Vector2 size = menu._imgTutorial.rectTransform.sizeDelta;
					size.y = 280;
					menu._imgTutorial.rectTransform.sizeDelta = size;
				}
				menu._imgTutorial.sprite = _inGameTutorial._tutorial[i]._sprites[0];
				ELVOVEXGameLanguage lang = ELVOVEXGameData.Instance.gameLanguage;
				// Tip text is chosen by the entry's array index, not by level number.
				menu._txtTutorial.text = lang.tip_tutorial_levels[i];
				
				if ( ELVOVEXGameData.Instance.language == Language.SPANISH ) {
					menu._txtLetsGo.fontSize = 34;
				}
				menu._txtLetsGo.text = lang.tip_letsgo;
				menu._txtTips.text = lang.tips;
				
				inGameTutorial.SetActive(true);
				// Marks this level's tutorial unavailable so the saved flag check fails next time.
				ELVOVEXGameData.Instance.saveLoadData.SaveInGameTutorialWithLevel(LevelManager.THIS.currentLevel, false);
				break;
			}
		}
		// Runs whether or not a tutorial was shown.
		LevelManager.THIS.gameStatus = GameState.Playing;
	}

	void OnDisable ()
	{
		LevelManager.THIS._isItemMoveFirstTime = false;
	}
}
