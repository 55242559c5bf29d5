/*
 * Supplies two lazily built, cached label strings from the game language. One is the level word,
 * and the other is an outcome word chosen by the name of the great-grandparent menu object.
 */
using UnityEngine;

public class ELVOVEXCurrentText : MonoBehaviour {

	string _result_text = string.Empty;

	string _level_text = string.Empty;

	public string labelString1 {
		get {
			if (_level_text == string.Empty) {
				_level_text = ELVOVEXGameData.Instance.gameLanguage.level;
			}
			return _level_text;
		}
	}

	public string labelString2 {
		get {
			if (_result_text == string.Empty) {
				ELVOVEXGameLanguage gameLanguage = ELVOVEXGameData.Instance.gameLanguage; 
				string result = string.Empty;
				// Names other than the three listed leave the result empty, so it is rebuilt on
				// every read.
				switch (transform.parent.parent.parent.name) {
				case "MenuComplete":
					result = gameLanguage.complete + " !";
				break;
				case "MenuFailed":
					result = gameLanguage.failed + " !";
				break;
				case "PreFailed":
					result = gameLanguage.failed + " !";
				break;
				}
				_result_text = result;
			}
			return _result_text;
		}
	}
}
