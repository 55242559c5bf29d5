using UnityEngine;
using UnityEngine.UI;

public class ELVOVEXTextDialogLevel : Text {

	ELVOVEXCurrentText _currentText;

	protected override void OnEnable() {
		base.OnEnable ();
	}

	public override string text {
		get {
			return base.text;
		}
		set {
			if (_currentText == null)
				_currentText = GetComponent<ELVOVEXCurrentText> ();
			// Needs a ELVOVEXCurrentText on the same object and builds the level word, the value,
			// then the outcome word.
			base.text = _currentText.labelString1 + " " + value + " " + _currentText.labelString2;
		}
	}
}
