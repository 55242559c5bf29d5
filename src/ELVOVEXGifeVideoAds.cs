/*
 * Unlocks a free-boost gift button and picks which boost a rewarded video will grant. A
 * once-a-second poll opens the lock panel while ads are on, the device is online, at least 20
 * moves have been made and a visible boost counter is below 9. The star coroutines animate only
 * while the gift is unlocked. Boost weights are copied on enable, zeroed for hidden or full
 * counters, and put back on disable. ShowVideo rolls a weighted boost id for the play-video
 * dialog.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class ELVOVEXGifeVideoAds : MonoBehaviour
{
	[SerializeField]
	private RectTransform _gift;
	[SerializeField]
	private RectTransform lock_gift_panel;
	[SerializeField]
	private RectTransform[] _star;
	[SerializeField]
	private UnityEngine.UI.Text[] text_button_count;
	[SerializeField]
	private BoostModel[] _percent_boost;

	private bool shouldRandomize = true;
	/// <summary>
	/// Holds copies of the inspector weights, taken on enable. CheckPercentag restores weights from
	/// here, and OnDisable puts them back.
	/// </summary>
	private BoostModel[] _percent_boost_backup = new BoostModel[5];
	private bool isAvaraible = false;
	private bool isClick = false;
	/// <summary>
	/// -1 means no boost has been picked yet. Otherwise it holds the boost id rolled by ShowVideo,
	/// which the play-video dialog reads when it grants the reward.
	/// </summary>
	public int _index_boostIcon = -1;
	/// <summary>
	/// Weight sum at the time of the last roll; if ShowVideo finds a different sum, it rolls again.
	/// </summary>
	private int backupTotalPercentage = -1;

	#region mono
	private void OnEnable()
	{
		_gift.GetComponent<Animator>().enabled = false;
		StartRotate();
		BackupPercentBoost();
		CheckPercentag();
		backupTotalPercentage = _percent_boost.Sum(e => e._percentag);
		StartCoroutine(IECheckGift());
	}

	private void OnDisable()
	{
		StopCoroutine(IECheckGift());
		StopRotate();
		RestorePercentBoost();
		_index_boostIcon = -1;
	}

	private void BackupPercentBoost()
	{
		for (int i = 0; i < _percent_boost.Length; i++)
		{
			BoostModel boost = new BoostModel();
			boost._id = _percent_boost[i]._id;
			boost._percentag = _percent_boost[i]._percentag;
			_percent_boost_backup[i] = boost;
		}
	}

	private void RestorePercentBoost()
	{
		for (int i = 0; i < _percent_boost_backup.Length; i++)
		{
			_percent_boost[i] = _percent_boost_backup[i];
		}
	}


	public void ResetGift() {
		isAvaraible = false;
		lock_gift_panel.gameObject.SetActive(true);
		_gift.GetComponent<Animator>().enabled = false;
	}

	private IEnumerator IECheckGift() { 
		while(true){
			yield return new WaitForSeconds(1);
			if (ELVOVEXGameSystem.Instance.videoAds.ads && Application.internetReachability != NetworkReachability.NotReachable && ELVOVEXGameData.Instance._move_counter >= 20 && IsAvaraibleVideoButton())
			{
				// Only the poll that unlocks the gift asks for the bobble, so it plays once.
				if (lock_gift_panel.gameObject.activeSelf)
					isAvaraible = true;
				lock_gift_panel.gameObject.SetActive(false);
			}
			else if(lock_gift_panel.gameObject.activeSelf == false){
				ResetGift();
			}
		} 
	}

	public void ShowVideo(RectTransform button) { 
		if(LevelManager.THIS.gameStatus != GameState.Playing && LevelManager.THIS.gameStatus != GameState.PrepareGame)
			return;
		isClick = true;
		if (button.GetComponent<Animator>() != null)
		{
			button.GetComponent<Animator>().enabled = false;
		}
		CheckPercentag();
		int total = _percent_boost.Sum(e => e._percentag);
		// A pending pick is kept across taps until the weights change. For example, a counter
		// reaching 9 drops that boost's weight to 0, which changes the sum.
		if (_index_boostIcon == -1 || total != backupTotalPercentage)
		{
			backupTotalPercentage = total;
			_index_boostIcon = BoostFreeFromVideo();
		}
		ELVOVEXAnimationButtonExtension.AnimationBobblePlay(button, () => {
			ELVOVEXDialogControls.Instance._playVideo.GetComponent<ELVOVEXMenuPlayVideo>().SetBoostFreeFromVideo(_index_boostIcon);
			ELVOVEXDialogControls.Instance._playVideo.gameObject.SetActive(true); 
			if (button.GetComponent<Animator>() != null)
			{
				button.GetComponent<Animator>().enabled = true;
			}
			isClick = false;
		});
	}

	public int BoostFreeFromVideo()
	{
		int totalPercentage = _percent_boost.Sum(e => e._percentag);
		int randomPercent = Random.Range(0, totalPercentage);
		return _percent_boost[StateNumber(randomPercent)]._id;
	}

	private void CheckPercentag() {
		for (int i = 0; i < text_button_count.Length; i++)
		{
			// A counter whose third ancestor is hidden takes no part, and one at 9 or more counts
			// as full. Indices here must match _percent_boost, and the text must parse as an
			// integer.
			if (text_button_count[i].transform.parent.parent.parent.gameObject.activeSelf)
			{
				if (int.Parse(text_button_count[i].text.Trim()) >= 9)
				{
					_percent_boost[i]._percentag = 0;
				}
				else
				{
					_percent_boost[i]._percentag = _percent_boost_backup[i]._percentag;
				}
			}
			else {
				_percent_boost[i]._percentag = 0;
			}
		}
	}

	/// <summary>
	/// Returns the first index whose running sum exceeds the roll, or the last index when all
	/// weights are 0.
	/// </summary>
	private int StateNumber(int percent)
	{
		// With weights 10, 0, 30 and a roll of 15, the running sum is 10, 10, then 40, so index 2
		// is returned. A zero weight is never picked while the total is positive.
		int total = 0;
		for (int i = 0; i < _percent_boost.Length; i++)
		{
			total += _percent_boost[i]._percentag;
			if (total > percent)
			{
				return i;
			}
		}
		return _percent_boost.Length - 1;
	}

	private bool IsAvaraibleVideoButton() { 
		foreach(UnityEngine.UI.Text button in text_button_count){
			if(int.Parse(button.text.Trim()) < 9 && button.transform.parent.parent.parent.gameObject.activeSelf)
				return true;
		}
		return false;
	}

	#endregion

	#region Star Rotation
	private void StartRotate()
	{
		//Rotate Star 1
		_star[0].localScale = Vector3.one;
		_star[1].localScale = new Vector3(1.1f, 1.1f, 1);

		var tempColor = _star[1].GetComponent<UnityEngine.UI.Image>().color;
		tempColor.a = 0.5f;
		_star[1].GetComponent<UnityEngine.UI.Image>().color = tempColor;
		StartCoroutine(Rotating(_star[0], 10));
		StartCoroutine(Rotating(_star[1], 10));
	}

	private void StopRotate()
	{
		StopAllCoroutines();
	}
	IEnumerator Rotating(Transform trans, float speed)
	{
		UnityEngine.UI.Image sprite = trans.GetComponent<UnityEngine.UI.Image>();
		Color col = sprite.color;
		float alpa = col.a;
		float dir = -1;
		float scale = trans.localScale.x;
		while (true)
		{
			// While the gift is locked the stars hold still. Both star coroutines test
			// isAvaraible, and the first to run clears it, so the bobble plays once; isClick holds
			// it back while ShowVideo's button animation runs.
			if(lock_gift_panel.gameObject.activeSelf == false) { 
				if(isAvaraible && !isClick){
					ELVOVEXAnimationButtonExtension.AnimationBobblePlay(_gift);
					isAvaraible = false;
					_gift.GetComponent<Animator>().enabled = true;
				}
				trans.Rotate(Vector3.back * Time.deltaTime * speed);
				// Alpha moves by 1 per second and scale by 0.02 per second in the same direction,
				// reversing at alpha 0.2 and 1. From alpha 1, a fade down takes 0.8 s and shrinks
				// the scale by 0.016.
				alpa += dir * Time.deltaTime;
				col.a = alpa;
				sprite.color = col;
				scale += dir * Time.deltaTime * 0.02f;
				trans.localScale = Vector3.one * scale;
				if (dir == -1 && alpa <= 0.2f)
				{
					dir = 1;
				}
				else if (dir == 1 && alpa >= 1)
				{
					dir = -1;
				}
			}
			yield return null;
		}
	}
	#endregion

	[System.Serializable]
	public class BoostModel
	{
		public int _id;
		public int _percentag;
	}
}
