/*
 * On enabling, sets the continue and video buttons' bonus labels and icons by the level's limit
 * type. Time-limited levels get +30 and the first sprite, and any other limit gets +5 and the
 * second.
 */
using UnityEngine;
using UnityEngine.UI;

public class ELVOVEXLimitTypeControllers : MonoBehaviour {

	[SerializeField]
	private Image _continuePlay;

	[SerializeField]
	private Image _videoPlay;

	[SerializeField]
	private Sprite[] _limitType;

	[SerializeField]
	private Text _bonus_move_time;

	[SerializeField]
	private Text _bonus_move_time_video;

	void OnEnable() {
		if (LevelManager.THIS.limitType == LIMIT.TIME) {
			_bonus_move_time.text = "+30";
			_bonus_move_time_video.text = "+30";
			_continuePlay.sprite = _limitType [0];
			_videoPlay.sprite = _limitType [0];
		} else {
			_bonus_move_time.text = "+5";
			_bonus_move_time_video.text = "+5";
			_continuePlay.sprite = _limitType [1];
			_videoPlay.sprite = _limitType [1];
		}
	}
}
