/*
 * Fills a dialog's header, description and button labels from the current game language, choosing
 * the string set by which keyword the parent object's name contains. It also hides the dialog
 * after a button animation finishes. Start reads ELVOVEXGameData.Instance.gameLanguage once, so
 * later language changes are not reflected until the component starts again.
 */
using UnityEngine;
using UnityEngine.UI;

using FenviVanScripts;
using System;

public class ELVOVEXDialogRatingLocalise : MonoBehaviour {

	[SerializeField]
	private Text _text_header;

	[SerializeField]
	private Text _description_text;

	[SerializeField]
	private Text _maybe_later;

	[SerializeField]
	private Text _sure;


	void Start ()
    {
		ELVOVEXGameLanguage language = ELVOVEXGameData.Instance.gameLanguage;

		// The checks run top to bottom and the first match wins, so a parent named "QuitBatch"
		// gets the quit texts, not the batch texts.
		if(transform.parent.name.Contains("Quit"))
        {
			_text_header.text = language.game_title;
			_description_text.text = language.confirm_exit;
			_maybe_later.text = language.dialog_native_cancel;
			_sure.text = language.dialog_native_ok;
		}
        else if (transform.parent.name.Contains("NoInternet"))
        {
			// This branch and the next leave _maybe_later untouched, so that label keeps whatever
			// text the prefab already gives it.
			_text_header.text = language.game_title;
			_description_text.text = language.dialog_no_internet_connection;
			_sure.text = language.dialog_native_ok;
		}
        else if (transform.parent.name.Contains("StoreNotAvailable"))
        {
			_text_header.text = language.game_title;
			_description_text.text = language.dialog_store_not_available;
			_sure.text = language.dialog_native_ok;
		}
        else if (transform.parent.name.Contains("CloudConflict"))
        {
			_text_header.text = language.synchronise_title;
			_description_text.text = language.synchronise_message;
			_maybe_later.text = language.synchronise_cancel;
			_sure.text = language.synchronise_agree;
		}
        else if (transform.parent.name.Contains("Batch"))
        {
			// Only the confirm button is localised here; header and description keep their
			// existing text.
			_sure.text = language.dialog_batch_ok;
		}
        else if (transform.parent.name.Contains("Congratulations"))
        {
			_text_header.text = language.congratulation_title;
			_description_text.text = language.congratulation_description;
			_sure.text = language.congratulation_ok;
		}
        else
        {
			// Any parent name matching none of the keywords falls through to the rating prompt.
			_text_header.text = language.rate_title;
			_description_text.text = language.rate_message;
			_maybe_later.text = language.rate_button_maybe_later;
			_sure.text = language.rate_button_sure;
		}
	}

    public void CloseDialog(RectTransform button)
    {
        ELVOVEXAnimationButtonExtension.AnimationBobblePlay(button, () =>
        {
            // Runs in the animation's completion callback and deactivates the parent, the whole
            // dialog, rather than this component alone.
            transform.parent.gameObject.SetActive(false);
        });
    }
}
