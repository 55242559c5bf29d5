/*
 * Writes a localised string from ELVOVEXGameData.Instance.gameLanguage into the object's Text,
 * choosing the string by the GameObject's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ELVOVEXLabelText : MonoBehaviour {
	public ELVOVEXLabelText()
	{

	}


	/// <summary>
	/// lblMove is relabelled on every enable because its word depends on
	/// LevelManager.THIS.limitType. It shows the move string for LIMIT.MOVES and the time string
	/// for any other limit.
	/// </summary>
	void OnEnable()
	{
		if(name == "lblMove")
		{
			ELVOVEXGameLanguage gameLanguage = ELVOVEXGameData.Instance.gameLanguage;
			string text = "?$?" + name;
			if(LevelManager.THIS.limitType == LIMIT.MOVES)
			{
				text = gameLanguage.move;
			}
			else
			{
				text = gameLanguage.time;
			}
			gameObject.GetComponent<Text>().text = text;
		}
	}

	/// <summary>
	/// Any name not listed keeps the placeholder "?$?" plus the name, so unmapped labels show that
	/// marker.
	/// </summary>
	void Start () {
		ELVOVEXGameLanguage gameLanguage = ELVOVEXGameData.Instance.gameLanguage;
		bool ignore = false;
		string text = "?$?" + name;
		switch(name)
		{
		case "lblScore":
		{		
			text = gameLanguage.score + ":";
			break;
		}
		case "lblScoreNoDot":
		{		
			text = gameLanguage.score;
			break;
		}
		case "lblMove":
		{
			ignore = true;
			break;
		}
		case "lblTarget":
		{		
			text = gameLanguage.target;
			break;
		}
		case "lblWatchVideo":
		{
			text = gameLanguage.watch_video;
			break;
		}
		case "lblFreeGift":
		{
			text = gameLanguage.free_gift;
			break;
		}
		case "lblRetry":
		{
			text = gameLanguage.retry;
			break;
		}
		case "lblGiveUp":
		{
			text = gameLanguage.give_up;
			break;
		}
		case "lblFailed":
		{
			text = gameLanguage.failed;
			break;
		}
		case "lblBooster":
		{
			text = gameLanguage.menu_boost;
			break;
		}
		case "lblBoostDescription":
		{
			ignore = true;
			break;
		}
		case "lblTutorial":
		{
			text = gameLanguage.setting_tutorial;
			break;
		}
		case "lblBuyNow":
		{
			text = gameLanguage.buy_now;
			break;
		}
		case "lblRefillLife":
		{
			text = gameLanguage.refill_life;
			break;
		}
		case "lblSoundFx":
		{
			text = gameLanguage.setting_soundFx;
			break;
		}
		case "lblAudio":
		{
			text = gameLanguage.setting_soundMusic;
			break;
		}
		case "lblRestore":
		{
			text = gameLanguage.setting_restore;
			break;
		}	
		case "lblReward":
		{
			text = gameLanguage.reward;
			break;
		}
		case "lblHowToPlay":
		{
			text = gameLanguage.menu_how_to_play;
			break;
		}
		case "lblChooseBoost":
		{
			text = gameLanguage.choose_boost;
			break;
		}
		case "lblSetting":
		{
			text = gameLanguage.menu_setting;
			break;
		}
		case "lblNext":
		{
			text = gameLanguage.next;
			// For Spanish the font shrinks by 6 points. Because the component destroys itself
			// afterwards, this shrink happens only once per object.
			if(ELVOVEXGameData.Instance.language == Language.SPANISH)
			{
				Text txt = gameObject.GetComponent<Text>();
				txt.fontSize = txt.fontSize - 6;
			}
			break;
		}
		case "TargetDescription2":
		{
			text = gameLanguage.target_get_one_star;
			break;
		}
		case "lblLevelComplete":
		{
			text = gameLanguage.level_complete;
			break;
		}
		case "lblStore":
		{
			text = gameLanguage.menu_store;
			break;
		}
		case "lblRemoveAds":
		{
			text = gameLanguage.store_remove_ads;
			break;
		}
		case "lblContinue":
		{
			text = gameLanguage.continue_button;
			break;
		}
		case "lblBoostInfoDescription1":
		{
			text = gameLanguage.boost_info_description1;
			break;
		}
		case "lblBoostInfoDescription2":
		{
			text = gameLanguage.boost_info_description2;
			break;
		}
		case "lblBoostInfoDescription3":
		{
			text = gameLanguage.boost_info_description3;
			break;
		}
		case "lblPause":
		{
			text = gameLanguage.menu_pause;
			break;
		}
		case "lblGift":
		{
			text = gameLanguage.gift;
			break;
		}
		case "lblMap":
		{
			text = gameLanguage.map_button;
			break;
		}	
		case "lblPlayVideoToWin":
		{
			text = gameLanguage.play_video_to_win_this;
			break;
		}
		case "lblPlayVideo":
		{
			text = gameLanguage.play_video;
			break;
		}
		case "lblNotification":
		{
			text = gameLanguage.setting_notification;
			break;
		}
		
		}

		// Labels with ignore set (lblMove and lblBoostDescription) keep the component and are not
		// written here. Every other label gets its text once and then destroys this component, so
		// later language changes do not reach it.
		if(!ignore)
		{
			gameObject.GetComponent<Text>().text = text;
			Destroy(this);
		}

	}
}
