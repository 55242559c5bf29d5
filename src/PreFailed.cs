/*
 * When enabled, this panel shows LevelManager's FailedCost as a price, hides its Buy child if
 * in-app purchases are off, sets two target rows to checked or unchecked from the current level
 * state, and bounces the continue button. Disabling it cancels that button's tween.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreFailed : MonoBehaviour {
	[SerializeField]
	private Text _price_text;
	private int FailedCost;
	
	[SerializeField]
	RectTransform buttonContinue;
	
	void OnEnable(){
		FailedCost = LevelManager.THIS.FailedCost;
		// Concatenating with an empty string turns the int into its text, so a cost of 50 shows as
		// "50".
		_price_text.text = string.Empty + FailedCost;
		
		if (!LevelManager.THIS.enableInApps) {
			transform.Find("Buy").gameObject.SetActive(false);
		}
		SetTargets();
		BouncingContinue(true);
	}
	void OnDisable(){
		BouncingContinue(false);
	}
	void BouncingContinue(bool isBounce) {
		if(isBounce) {
			buttonContinue.Bound();
		} else if (LeanTween.isTweening(buttonContinue.gameObject)){
			LeanTween.cancel(buttonContinue.gameObject);
		}
	}
	void SetTargets() {
		Transform targetCheck1 = transform.Find("Image/Image/Banner/Targets/TargetCheck1");
		Transform targetCheck2 = transform.Find("Image/Image/Banner/Targets/TargetCheck2");
		Transform targetUnCheck1 = transform.Find("Image/Image/Banner/Targets/TargetUnCheck1");
		Transform targetUnCheck2 = transform.Find("Image/Image/Banner/Targets/TargetUnCheck2");

		// Row 2 is met once the score reaches star1. For example, a score of 900 against a star1
		// of 1000 shows the unchecked mark.
		if(LevelManager.Score < LevelManager.THIS.star1) {
			targetCheck2.gameObject.SetActive(false);
			targetUnCheck2.gameObject.SetActive(true);
		} else {
			targetCheck2.gameObject.SetActive(true);
			targetUnCheck2.gameObject.SetActive(false);
		}

		// Row 1 depends on the target type. For any type not handled here, both row-1 objects keep
		// their previous state.
		if (LevelManager.THIS.target == Target.BLOCKS) {
			if (LevelManager.THIS.TargetBlocks > 0) {
				targetCheck1.gameObject.SetActive(false);
				targetUnCheck1.gameObject.SetActive(true);
			} else {
				targetCheck1.gameObject.SetActive(true);
				targetUnCheck1.gameObject.SetActive(false);
			}
		} else if (LevelManager.THIS.target == Target.INGREDIENT || LevelManager.THIS.target == Target.COLLECT) {
			if (LevelManager.THIS._isHaveblockitem) {
				// With _isHaveblockitem set, row 1 stays unchecked while either ingredient counts
				// or blocks remain.
				if (LevelManager.THIS.IsHaveIngrCountTarget() || LevelManager.THIS.TargetBlocks > 0) {
					targetCheck1.gameObject.SetActive(false);
					targetUnCheck1.gameObject.SetActive(true);
				} else {
					targetCheck1.gameObject.SetActive(true);
					targetUnCheck1.gameObject.SetActive(false);
				}
			} else {
				if (LevelManager.THIS.IsHaveIngrCountTarget()) {
					targetCheck1.gameObject.SetActive(false);
					targetUnCheck1.gameObject.SetActive(true);
				} else {
					targetCheck1.gameObject.SetActive(true);
					targetUnCheck1.gameObject.SetActive(false);
				}
			}
		} else if (LevelManager.THIS.target == Target.SCORE) {
			// For score targets, row 1 uses the same star1 test as row 2.
			if(LevelManager.Score < LevelManager.THIS.star1) {
				targetCheck1.gameObject.SetActive(false);
				targetUnCheck1.gameObject.SetActive(true);
			} else {
				targetCheck1.gameObject.SetActive(true);
				targetUnCheck1.gameObject.SetActive(false);
			}		
		}
	}
}
