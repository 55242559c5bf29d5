using UnityEngine;
using UnityEngine.UI;

public class ELVOVEXLabelText : MonoBehaviour {
	public ELVOVEXLabelText()
	{

	}


	/// <summary>
	/// Runs on every enable because the move label depends on the current level's limit type, which
	/// changes from level to level.
	/// </summary>
	void OnEnable()
	{
		if(name == "lblMove")
		{
			ELVOVEXGameLanguage lst = ELVOVEXGameData.Instance.gameLanguage;
			// Placeholder that shows up only if no branch assigns the text.
			string text = "?$?" + name;
			if(LevelManager.THIS.limitType == LIMIT.MOVES)
			{
				text = lst.move;
			}
			else
			{
				text = lst.time;
			}
			gameObject.GetComponent<Text>().text = text;
		}
	}

	/// <summary>
	/// Picks the localized text by the GameObject's name. Names that are not listed keep the "?$?"
	/// placeholder.
	/// </summary>
	void Start () {
		ELVOVEXGameLanguage lst = ELVOVEXGameData.Instance.gameLanguage;
		bool ignore = false;
		string text = "?$?" + name;
		switch(name)
		{
		case "lblScore":
		{		
			text = lst.score + ":";
			break;
		}
		case "lblScoreNoDot":
		{		
			text = lst.score;
			break;
		}
		case "lblMove":
		{
			// lblMove is filled in OnEnable, so this component has to stay alive for that to
			// happen.
			ignore = true;
			break;
		}
		case "lblTarget":
		{		
			text = lst.target;
			break;
		}
		case "lblWatchVideo":
		{
			text = lst.watch_video;
			break;
		}
		case "lblFreeGift":
		{
			text = lst.free_gift;
			break;
		}
		case "lblRetry":
		{
			text = lst.retry;
			break;
		}
		case "lblGiveUp":
		{
			text = lst.give_up;
			break;
		}
		case "lblFailed":
		{
			text = lst.failed;
			break;
		}
		case "lblBooster":
		{
			text = lst.menu_boost;
			break;
		}
		case "lblBoostDescription":
		{
			// This label is ignored here and left untouched by this component, which also keeps
			// the component alive.
			ignore = true;
			break;
		}
		case "lblTutorial":
		{
			text = lst.setting_tutorial;
			break;
		}
		case "lblBuyNow":
		{
			text = lst.buy_now;
			break;
		}
		case "lblRefillLife":
		{
			text = lst.refill_life;
			break;
		}
		case "lblSoundFx":
		{
			text = lst.setting_soundFx;
			break;
		}
		case "lblAudio":
		{
			text = lst.setting_soundMusic;
			break;
		}
		case "lblRestore":
		{
			text = lst.setting_restore;
			break;
		}	
		case "lblReward":
		{
			text = lst.reward;
			break;
		}
		case "lblHowToPlay":
		{
			text = lst.menu_how_to_play;
			break;
		}
		case "lblChooseBoost":
		{
			text = lst.choose_boost;
			break;
		}
		case "lblSetting":
		{
			text = lst.menu_setting;
			break;
		}
		case "lblNext":
		{
			text = lst.next;
			if(ELVOVEXGameData.Instance.language == Language.SPANISH)
			{
				Text txt = gameObject.GetComponent<Text>();
				txt.fontSize = txt.fontSize - 6;
			}
			break;
		}
		case "TargetDescription2":
		{
			text = lst.target_get_one_star;
			break;
		}
		case "lblLevelComplete":
		{
			text = lst.level_complete;
			break;
		}
		case "lblStore":
		{
			text = lst.menu_store;
			break;
		}
		case "lblRemoveAds":
		{
			text = lst.store_remove_ads;
			break;
		}
		case "lblContinue":
		{
			text = lst.continue_button;
			break;
		}
		case "lblBoostInfoDescription1":
		{
			text = lst.boost_info_description1;
			break;
		}
		case "lblBoostInfoDescription2":
		{
			text = lst.boost_info_description2;
			break;
		}
		case "lblBoostInfoDescription3":
		{
			text = lst.boost_info_description3;
			break;
		}
		case "lblPause":
		{
			text = lst.menu_pause;
			break;
		}
		case "lblGift":
		{
			text = lst.gift;
			break;
		}
		case "lblMap":
		{
			text = lst.map_button;
			break;
		}	
		case "lblPlayVideoToWin":
		{
			text = lst.play_video_to_win_this;
			break;
		}
		case "lblPlayVideo":
		{
			text = lst.play_video;
			break;
		}
		case "lblNotification":
		{
			text = lst.setting_notification;
			break;
		}
		
		}

		if(!ignore)
		{
			gameObject.GetComponent<Text>().text = text;
			// Once the static text has been set, the component is removed so it is never looked up
			// again.
			Destroy(this);
		}

	}
}
