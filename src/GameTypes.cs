/*
 * Declares the game's shared enums, delegates and interfaces: board items and squares, level
 * targets and limits, game states, boosts, ad networks and rewards. It also declares the contracts
 * for ads, item effects, app lifecycle, notifications and scheduling.
 */
using System;
using System.Collections;
using UnityEngine;

public enum ADCVideoZoneType
{
	None,
	Interstitial,
	V4VC
}

public enum ADVERTISE
{
	VUGNLE,
	CHARTBOOST,
	UNITYADS,
	ADCOLONY,
	APPLOVIN
}

internal enum ARROWTYPE
{
	HORIZONTAL,
	VERITCAL
}

public enum BUTTONSOUNDTYPE
{
	MUSIC,
	SOUND,
	TUTORIAL
}

/// <summary>
/// The values are implicit, so inserting a member before None renumbers None and every member after
/// it, which changes any int already stored for them.
/// </summary>
public enum BoostType
{
	ExtraMoves,
	Packages,
	Stripes,
	ExtraTime,
	Bomb,
	Colorful_bomb,
	Hand,
	Random_color,
	None
}

/// <summary>
/// None is 0, so an unset CollectItems field reads as None.
/// </summary>
public enum CollectItems
{
	None,
	Item1,
	Item2,
	Item3,
	Item4,
	Item5,
	Item6,
	Item7
}

public enum DeleteRowColumn
{
	FIRST_ROW,
	LAST_ROW,
	FIRST_COLUMN,
	LAST_COLUMN
}

public enum FindSeparating
{
	NONE,
	HORIZONTAL,
	VERTICAL
}

/// <summary>
/// Map is the first member and equals 0, so a GameState field that is never assigned starts as Map.
/// </summary>
public enum GameState
{
	Map,
	PrepareGame,
	Playing,
	Highscore,
	GameOver,
	Pause,
	PreWinAnimations,
	Win,
	WaitForPopup,
	WaitAfterClose,
	BlockedGame,
	Tutorial,
	PreTutorial,
	WaitForPotion,
	PreFailed,
	RegenLevel
}

public enum IAPEngagementType
{
	NONE,
	OVERLAY,
	END_CARD,
	AUTOMATIC
}

public interface IAdsSupport
{
	void InitializeSDK();
	bool RequestRewardVideo();
	void ShowRewardVideo();
	ADVERTISE RequestRewardVideoSpecific();
}

public enum Ingredients
{
	None,
	Ingredient1,
	Ingredient2
}

public enum ItemsTypes
{
	NONE,
	VERTICAL_STRIPPED,
	HORIZONTAL_STRIPPED,
	PACKAGE,
	BOMB,
	INGREDIENT
}

public enum LIMIT
{
	MOVES,
	TIME
}

public enum Language
{
	ENGLISH,
	FRENCH,
	SPANISH
}

public enum RewardedAdsType
{
	GetLifes,
	GetGems,
	GetGoOn
}

public enum SERVERCONFLICTRESULTS
{
	LOCAL_DATA,
	SERVER_DATA,
	CONFLICT_LOCAL_SERVER
}

public delegate void ELVOVEXFacebookDelegate(ELVOVEXFacebookResult result);

/// <summary>
/// OnProgress returns an IEnumerator, so Unity code can run it as a coroutine with StartCoroutine
/// after OnStart.
/// </summary>
public interface SMPIItemPropertyEvent
{
	void OnStart(Vector3 position, float time, LevelManager lavelManager, bool isCheckWinlose);
	IEnumerator OnProgress(Vector3 position, float timeDelay, bool isCheckWinlose);
}

public interface SMPILifeCycleManagerDelegate
{
	void OnApplicationWillManuallyTerminate();
	void OnApplicationWillGoToBackground();
	void OnApplicationDidStart();
	void OnApplicationDidResume();
}

public interface SMPINotifcationAwareStrategy
{
	int[] FindScheduleNotification();
	void CancelAllNotification();
	int ScheduleNotificationAtTime(DateTime time, string title, string message);
	void CancelNotification(int notificationID);
}

public interface SMPISchedulingStrategy
{
	void StartOrResume();
	void Pause();
}

/// <summary>
/// The member names follow the integer version scheme of ELVOVEXVersionManagerConfiguration, where 210
/// is 2.1.0.
/// </summary>
public enum STATEVERSION
{
	NONE,
	VERSION_100,
	VERSION_200,
	VERSION_210,
	VERSION_300
}

public enum SquareTypes
{
	NONE,
	EMPTY,
	BLOCK,
	WIREBLOCK,
	SOLIDBLOCK,
	DOUBLEBLOCK,
	UNDESTROYABLE,
	THRIVING,
	ROOTTREE
}

public enum Target
{
	SCORE,
	COLLECT,
	INGREDIENT,
	BLOCKS
}

public enum VungleAdOrientation
{
	AutoRotate,
	MatchVideo
}

/// <summary>
/// None is set to -1 so that Male and Female keep the values 0 and 1.
/// </summary>
public enum VungleGender
{
	None = -1,
	Male = 0,
	Female = 1
}
