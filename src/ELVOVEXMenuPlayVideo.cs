/*
 * Runs the dialog that offers the boost rolled by ELVOVEXGifeVideoAds in return for watching a
 * rewarded video. SetBoostFreeFromVideo shows the prize and ShowVideoAds starts the ad. On
 * success, PlayComplete closes the dialog and grants bonus moves, bonus time or one extra boost
 * item. A failed or unavailable ad just closes the menu.
 */
using UnityEngine;

public class ELVOVEXMenuPlayVideo : MonoBehaviour
{
	[SerializeField]
	private int _bonus_move;
	[SerializeField]
	private int _bonus_time;
	[SerializeField]
	private ELVOVEXGifeVideoAds _giveVideoAds;

	[SerializeField]
	private UnityEngine.UI.Image _image_boost;
	[SerializeField]
	private Sprite[] _boost_sprite;
	[SerializeField]
	private UnityEngine.UI.Button _button_playVideo;
	[SerializeField]
	private UnityEngine.UI.Text _text_move_time;

	private void OnEnable()
	{
		_button_playVideo.enabled = true;
		// Registered with a null success action. ELVOVEXVideoListener invokes only the most
		// recently added pair, so a failure closes this dialog only while its pair is the latest
		// one.
		ELVOVEXVideoListener.AddVideoCallBack(null, OnVideoFailed);
	}

	private void OnDisable()
	{
		ELVOVEXVideoListener.RemoveVideoCallBack(null, OnVideoFailed);
	}

	public void SetBoostFreeFromVideo(int index)
	{
		_image_boost.color = Color.white;
		_text_move_time.gameObject.SetActive(false);
		_image_boost.sprite = _boost_sprite[index];
		// Ids 0 and 1 mean bonus moves and bonus time, shown tinted red with a "+N" label; other
		// ids show only the boost sprite.
		if(index == 0){
			_image_boost.color = Color.red;
			_text_move_time.text = "+"+_bonus_move;
			_text_move_time.gameObject.SetActive(true);
		}
		else if(index == 1){
			_image_boost.color = Color.red;
			_text_move_time.text = "+" + _bonus_time;
			_text_move_time.gameObject.SetActive(true);
		}

	}

	public void ShowVideoAds(RectTransform button)
	{
		_button_playVideo.enabled = false;
		ELVOVEXGameSystem gameSystem = ELVOVEXGameSystem.Instance;
		gameSystem._navigator.SetBusy(true);
		ELVOVEXAnimationButtonExtension.AnimationBobblePlay(button, () =>
		{
			if (ELVOVEXGameSystem.Instance.videoAds.ads && Application.internetReachability != NetworkReachability.NotReachable)
			{
				// Set as a one-shot action: the listener calls and clears it on success, or clears
				// it on failure.
				ELVOVEXVideoListener.OnVideoCompleteFreeBoostIcon = PlayComplete;
				ELVOVEXGameSystem.Instance.videoAds.ShowVideoAds();
				gameSystem.WaittingForAction(3, ()=> {
					gameSystem._navigator.SetBusy(false);
				});
			}
			else
			{
				OnVideoFailed();
			}
		});
	}

	void OnVideoFailed()
	{
		gameObject.GetComponent<AnimationManager>().CloseMenu();
	}

	void PlayComplete()
	{
		// Resetting the move counter keeps the gift locked until 20 more moves, as the gift poll
		// requires.
		ELVOVEXGameData.Instance._move_counter = 0;
		_giveVideoAds.ResetGift();
		transform.GetChild(0).GetComponent<ELVOVEXDialogAnimationController>().CloseDialog(() =>
		{
			if(_giveVideoAds._index_boostIcon == 0){
				ELVOVEXAnimationButtonExtension.AnimationBobblePlay(ELVOVEXDialogControls.Instance._gameLimit);
				LevelManager.THIS.Limit += _bonus_move;
			}
			else if(_giveVideoAds._index_boostIcon == 1){
				ELVOVEXAnimationButtonExtension.AnimationBobblePlay(ELVOVEXDialogControls.Instance._gameLimit);
				LevelManager.THIS.Limit += _bonus_time;
			}
			else{
				BoostIcon boost = ELVOVEXDialogControls.Instance._boostIcon_item[_giveVideoAds._index_boostIcon];
				int count = ELVOVEXGameData.Instance.saveLoadBoostElement.GetBoostcount(boost.type);
				count++;
				ELVOVEXGameData.Instance.saveLoadBoostElement.SaveBoost(boost.type, count);
				ELVOVEXAnimationButtonExtension.AnimationBobblePlay(boost._image_type.rectTransform);
			}
			// Cleared so the next ShowVideo tap rolls a new boost.
			_giveVideoAds._index_boostIcon = -1;
			gameObject.GetComponent<AnimationManager>().FinishCloseMenu();
			gameObject.SetActive(false);
		});
		ELVOVEXGameData.Instance.saveLoadData.Save();
	}
}
