/*
 * Holds per-level tutorial sprite sets, and clears LevelManager's first-move flag each time it is
 * enabled.
 */
using UnityEngine;

public class ELVOVEXInGameTutorial : MonoBehaviour {

	public InGameTutorialData[] _tutorial;

	void Awake() {
	}

	void OnEnable() {
		LevelManager.THIS._isFirstMove = false;
	}
}

[System.Serializable]
public class InGameTutorialData {
	public int _levelNumber;
	public Sprite[] _sprites;
}
