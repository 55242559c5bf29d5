/*
 * Text subclass that shows progress as done over max. The first value set becomes the maximum, and
 * each later value counts what remains, so the display is max minus value over max. When done
 * reaches max, the text turns green and bobbles, and after 0.2 seconds the sibling Checked marker
 * appears and bobbles.
 */
using UnityEngine;
using UnityEngine.UI;

public class ELVOVEXText : Text {

	public int _maxValue;

	RectTransform _checked;

	protected override void OnEnable() {
		base.OnEnable();
		_checked = transform.parent.FindChild("Checked").GetComponent<RectTransform>();
		// Reset on each enable, so the next first value becomes the new maximum.
		_maxValue = 0;
	}

	protected override void OnDisable() {
		base.OnDisable ();
		color = Color.white;
		if (_checked != null)
			_checked.gameObject.SetActive (false);
	}

	public override string text {
		get {
			return base.text;
		}
		set {
			if (_maxValue == 0)
				_maxValue = int.Parse (value);
			base.text = Helper.GetString(_maxValue - int.Parse(value), 2) + "/" + Helper.GetString(_maxValue,2);
			if (_checked != null) {
				if (_maxValue <= int.Parse(base.text.Split ('/') [0])) {
					if (!_checked.gameObject.activeSelf) {
						color = Helper.HexColor ("8DFF18FF");
						ELVOVEXAnimationButtonExtension.AnimationBobblePlay (GetComponent<RectTransform> ());
						ELVOVEXGameSystem.Instance.WaittingForAction (0.2f, ()=>{
							_checked.gameObject.SetActive (true);
							ELVOVEXAnimationButtonExtension.AnimationBobblePlay (_checked);
						});
					}
				}
			}
		}
	}
}
