using UnityEngine;

public class ELVOVEXCurrentText : MonoBehaviour {

	string _start_text = string.Empty;

	string _end_text = string.Empty;

	public string labelString1 {
		get {
			// The value is cached after the first read, but an empty language string is looked up
			// again on every read.
			if (_end_text == string.Empty) {
				_end_text = ELVOVEXGameData.Instance.gameLanguage.level;
			}
			return _end_text;
		}
	}

	public string labelString2 {
		get {
			if (_start_text == string.Empty) {
				ELVOVEXGameLanguage gameLanguage = ELVOVEXGameData.Instance.gameLanguage; 
				string val = string.Empty;
				// The suffix depends on the name of the great-grandparent object. Any other name
				// leaves it empty, so it is rebuilt on each read.
				switch (transform.parent.parent.parent.name) {
				case "MenuComplete":
					val = gameLanguage.complete + " !";
				break;
				case "MenuFailed":
					val = gameLanguage.failed + " !";
				break;
				case "PreFailed":
					val = gameLanguage.failed + " !";
				break;
				}
				_start_text = val;
			}
			return _start_text;
		}
	}
}
