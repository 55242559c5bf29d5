/*
 * Shows the leaderboard panel directly. Closing hides the panel from inside the delegate passed to
 * the pressed button's AnimationBobblePlay, not right away.
 */
using UnityEngine;

using UnityEngine.UI;

public class ELVOVEXLeaderBoradController : MonoBehaviour {

	[SerializeField] private RectTransform panel_leaderborad;
	[SerializeField] private RectTransform button_back;

	public void ShowLeaderBoard(){
		panel_leaderborad.gameObject.SetActive (true);
	}

	public void CloseLeaderBorad(RectTransform button){
		button.AnimationBobblePlay (delegate {

			panel_leaderborad.gameObject.SetActive (false);
		});
	}

	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			
		}
	}

}
