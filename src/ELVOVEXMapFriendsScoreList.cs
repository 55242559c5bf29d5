/*
 * Shows a horizontally scrolling leaderboard of the local user and their Facebook friends for the
 * current level. Initialize picks offline mode, a single item for the local user, when there is no
 * internet, no login or no friends permission. Otherwise scores come from a static cache of recent
 * levels or from serverParsingService, the local user's score is merged in and sorted, and a
 * coroutine instantiates the items. Login, permission and friend-list callbacks rerun that path, a
 * logout empties the cache, and isBusy blocks the buttons while a load or scroll tween runs.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ELVOVEXMapFriendsScoreList : MonoBehaviour {
	[SerializeField] private RectTransform						content;
	[SerializeField] private ELVOVEXMapFriendsScoreItem				scoreItemPrefab;
	[SerializeField] private GridLayoutGroup					grid;
	[SerializeField] private ScrollRect							scrollRect;
	[SerializeField] private Button								buttonMe;
	[SerializeField] private GameObject 						onlinePanel;
	[SerializeField] private GameObject 						offlinePanel;
	[SerializeField] private Text 								textLoading;
	[SerializeField] private Text 								textFacebook;
	private ELVOVEXFacebookService									facebookService;
	private ELVOVEXFacebookUser[]									facebookUsers;
	/// <summary>
	/// Index of the local user's item among the content children, or -1 when the user is not in the
	/// list.
	/// </summary>
	private int													currentUserIndex;
	private class LevelUesrsBestScore{
		public int 												level;
		public ELVOVEXDataLevelTopScore[]							usersLevelScores;
	}
	
	/// <summary>
	/// Every instantiated item, online or offline, is kept here so ClearContent can destroy them
	/// all.
	/// </summary>
	private List<ELVOVEXMapFriendsScoreItem>						friendsItems					= new List<ELVOVEXMapFriendsScoreItem>();
	/// <summary>
	/// Set while a load, login or scroll is in progress. The buttons return early while it is true.
	/// </summary>
	private bool 												isBusy							= false;
	
	// ============================================
	// # HISTORY SCORE LIST
	
	private static Queue<LevelUesrsBestScore> 					listTopScore					= new Queue<LevelUesrsBestScore>();
	public static bool 											delay							= false;
	
	/// <summary>
	/// The logout handler stays subscribed from Start to OnDestroy, so the cache is cleared even
	/// while this object is disabled.
	/// </summary>
	void Start(){
		ELVOVEXGameSystem.OnLogoutComplete += OnLogOutComplete;
	}

	void OnDestroy(){
		ELVOVEXGameSystem.OnLogoutComplete -= OnLogOutComplete;
	}
	
	void OnEnable()
	{
		ELVOVEXGameSystem.OnLoginComplete += OnLoginComplete;
		ELVOVEXMapFacebookUsers.OnRequestFriendsComplete += OnPullFriendComplete;
	}
	
	void OnDisable()
	{
		// Stopping coroutines here also ends the loading animation and any StartCloneItem that has
		// not finished.
		StopAllCoroutines();
		ELVOVEXGameSystem.OnLoginComplete -= OnLoginComplete;
		ELVOVEXMapFacebookUsers.OnRequestFriendsComplete -= OnPullFriendComplete;
	}
	
	void ClearOldContent()
	{
		if (textLoading.gameObject.activeSelf)
		{
			textLoading.gameObject.SetActive(false);
		}
		// Stays true until the chosen branch of Initialize, or a later load, clears it.
		isBusy = true;
		currentUserIndex = -1;
		ClearContent();
	}
	
	#region INIT

	/// <summary>
	/// Initialize this instance.
	/// </summary>
	public void Initialize()
	{
		ClearOldContent();
		// Initialize is what assigns facebookService, which the login and permission handlers
		// read, so it has to run before they do.
		facebookService = ELVOVEXGameSystem.Instance.facebookService;
		if (Application.internetReachability != NetworkReachability.NotReachable && facebookService.IsUserLogin())
		{
			if (!facebookService.ContainsPermission (ELVOVEXFacebookService.USER_FRIENDS_PERMISSION))
			{
				textFacebook.text = ELVOVEXGameData.Instance.gameLanguage.scorelist_show_friend;
				SetOnlineMode(false);
				isBusy = false;
			}
			else
			{
				// The online branch keeps isBusy set. StartCloneItem or a failed request clears
				// it.
				ShowListFriedHightScoreInLevel(LevelManager.Instance.currentLevel);
				SetOnlineMode(true);
			}
		}
		else
		{
			textFacebook.text = ELVOVEXGameData.Instance.gameLanguage.scorelist_login_facebook;
			SetOnlineMode(false);
			isBusy = false;
		}
	}
	
	public void ShowListFriedHightScoreInLevel(int level)
	{
		
		ELVOVEXDataLevelTopScore[] levelTopScores = GetLevelTopScoreFromCache(level);
		
		// A cached array is used as is. On a miss, the request sends the current friend list, and
		// the callback keeps the requested level so the result is cached under that level.
		if (levelTopScores != null)
		{
			PrepareToCloneItem(levelTopScores);
		}
		else
		{
			StartCoroutine(ShowLoadingText());
			string user_Id = ELVOVEXGameData.Instance.User_ID;
			ELVOVEXGameSystem.Instance.serverParsingService.GetUsersBestScoreOnLevel(user_Id,
			                                                                     ELVOVEXMapFacebookUsers.facebookUserList.ToArray(), 
			                                                                     level, (ELVOVEXDataLevelTopScore[] dataLevelTopScore) => 
			                                                                     {
				OnLoadUserScoreComplete(level, dataLevelTopScore);
			});
		}
	}
	#endregion
	
	#region LOGIN FB

	/// <summary>
	/// Performs the login facebook.
	/// </summary>
	/// <param name="button">Button.</param>
	public void LoginFacebook(RectTransform button)
	{
		if (isBusy)
		{
			return;
		}

		isBusy = true;
		button.AnimationBobblePlay(() => 
		                           {
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				ELVOVEXGameSystem.Instance._navigator.ShowDialogNoInternet();
				isBusy = false;
				
			}
			else
			{
				if (!facebookService.IsUserLogin()) 
				{
					// The result of this login arrives through OnLoginComplete, which is
					// subscribed in OnEnable.
					ELVOVEXGameSystem.Instance.LoginFacebook();
				}
				else
				{
					AskFriendPermissionWithoutConfirm();
				}
			}
		});
	}
	
	private void OnCompletePerformRequestPermission(bool isSuccess)
	{
		// On success, the friend-list request is started and the login handling runs as if a login
		// had succeeded. isBusy is cleared whatever the result.
		if (isSuccess)
		{
			if (ELVOVEXMapFacebookUsers.RequestFacebookFriends != null)
			{
				ELVOVEXMapFacebookUsers.RequestFacebookFriends();
			}
			OnLoginComplete(isSuccess);
		}
		isBusy = false;
	}
	
	void AskFriendPermissionWithoutConfirm()
	{
		// Without the friends permission, the request dialog runs. If the permission is already
		// granted, the success path runs at once.
		if(!facebookService.ContainsPermission(ELVOVEXFacebookService.USER_FRIENDS_PERMISSION))
		{
			facebookService.PerformRequestUserFriendsPermission((fbResult) => 
			                                                    {
				OnCompletePerformRequestPermission(fbResult.IsSuccessful);
			});
		}
		else
		{
			OnCompletePerformRequestPermission(true);
		}
	}
	
	void AskFriendPermission()
	{
		ELVOVEXGameLanguage _language = ELVOVEXGameData.Instance.gameLanguage;
		DialogManager.Instance.SetLabel(_language.dialog_native_ok, _language.dialog_native_cancel, string.Empty);
		DialogManager.Instance.ShowSelectDialog(_language.facebook_ask_friends, (bool result) => 
		                                        {
			if (result)
			{
				facebookService.PerformRequestUserFriendsPermission((fbResult) => 
				                                                    {
					OnCompletePerformRequestPermission(fbResult.IsSuccessful);
				});
			}
		});
		// isBusy is cleared as soon as the dialog opens, before the player answers.
		isBusy = false;
	}
	
	void AskPublicActionPermission()
	{
		ELVOVEXGameLanguage _language = ELVOVEXGameData.Instance.gameLanguage;
		DialogManager.Instance.SetLabel(_language.dialog_native_ok, _language.dialog_native_cancel, string.Empty);
		DialogManager.Instance.ShowSelectDialog(_language.facebook_ask_publish, (bool result) => 
		                                        {
			if (result)
			{
				facebookService.PerformRequestPublishPermission((fbResult) => 
				                                                {
					OnCompletePerformRequestPermission(fbResult.IsSuccessful);
				});
			}
		});
		// As in AskFriendPermission, isBusy is cleared before the answer arrives.
		isBusy = false;
	}
	
	#endregion
	
	#region ON LISTENERS

	/// <summary>
	/// Raises the log out complete event.
	/// </summary>
	void OnLogOutComplete()
	{
		// Cached scores were fetched with the previous user's id and friend list, so they are
		// dropped here.
		listTopScore.Clear();
	}
	
	void OnLoginComplete(bool isSuccess)
	{
		if (isSuccess)
		{
			// Without the friends permission, only the prompt text changes and the panels are left
			// as they are.
			if (!facebookService.ContainsPermission (ELVOVEXFacebookService.USER_FRIENDS_PERMISSION))
			{
				textFacebook.text = ELVOVEXGameData.Instance.gameLanguage.scorelist_show_friend;
				isBusy = false;
			}
			else
			{
				// This branch only shows the loading text. The items come from a later
				// ShowListFriedHightScoreInLevel call, such as the one in OnPullFriendComplete.
				SetOnlineMode(true);
				StartCoroutine(ShowLoadingText());
			}
		}
		else
		{
			isBusy = false;
		}
	}
	
	void OnPullFriendComplete()
	{
		ShowListFriedHightScoreInLevel(LevelManager.Instance.currentLevel);
	}
	
	#endregion
	
	#region LOAD SCORE ONLINE

	IEnumerator ShowLoadingText()
	{
		textLoading.gameObject.SetActive(true);
		string[] loadString = new string[]{string.Empty, " . ", " . . ", " . . ."};
		int i = 0;
		GameObject goLoading = textLoading.gameObject;
		string loadingText = ELVOVEXGameData.Instance.gameLanguage.scorelist_loading + " ";
		while(true)
		{
			textLoading.text = loadingText + loadString[i];
			// The suffix changes every 0.25 s, and index 3 wraps to 0, so the dots grow from none
			// to three and then restart.
			i = i == (loadString.Length - 1) ? 0 : i + 1;
			yield return new WaitForSeconds(0.25f);
			// The loop ends on the first check after the text object is deactivated, for example
			// by StopLoadingText or ClearOldContent.
			if (!goLoading.activeSelf)
			{
				break;
			}
		}
	}
	
	void StopLoadingText()
	{
		// Deactivating the text is what ends the running ShowLoadingText loop, within one 0.25 s
		// tick.
		textLoading.gameObject.SetActive(false);
		StopCoroutine(ShowLoadingText());
	}

	void SetOnlineMode(bool isOnline)
	{
		scrollRect.gameObject.SetActive(isOnline);
		onlinePanel.SetActive(isOnline);
		offlinePanel.SetActive(!isOnline);
		// Offline mode shows one item for the local user alone, ranked 1 with the saved score for
		// the current level. The item is added to friendsItems so the next clear destroys it.
		if (!isOnline)
		{
			ELVOVEXMapFriendsScoreItem currentUser = Instantiate(scoreItemPrefab);
			currentUser.transform.SetParent(offlinePanel.transform);
			currentUser.GetComponent<RectTransform>().anchoredPosition = new Vector2(-150f, -20f);
			currentUser.transform.localScale = Vector3.one;
			currentUser._textNo.text = string.Empty + 1;
			string userName = ELVOVEXGameData.Instance.User_Name;
			if (userName == string.Empty)
			{
				userName = "User";
			}
			currentUser._textName.text = CropNameText(userName);
			currentUser._textScore.text = GetCurrentScore().ToString();
			friendsItems.Add(currentUser);
		}
	}

	void OnLoadUserScoreComplete(int level, ELVOVEXDataLevelTopScore[] dataScoreUsers)
	{
		// Only successful results are cached. A null result means the request failed.
		if (dataScoreUsers != null)
		{
			AddLevelTopScoreToCache(level, dataScoreUsers);
			PrepareToCloneItem(dataScoreUsers);
		}
		else
		{
			// A failed request ends the loading text and frees the buttons.
			StopLoadingText();
			isBusy = false;
		}
	}
	
	void PrepareToCloneItem(ELVOVEXDataLevelTopScore[] dataScoreUsers)
	{
		// Array.Resize copies into a new array, so the cached array is left unchanged. The local
		// user's entry is appended and the whole set is sorted by score, highest first. Friends at
		// 300 and 100 with the user at 200 give 300, 200, 100, with the user second. Ties keep
		// their order, so the user ranks after friends who have the same score.
		int newLength = dataScoreUsers.Length + 1;
		System.Array.Resize(ref dataScoreUsers, newLength);
		ELVOVEXDataLevelTopScore dataCurrent = new ELVOVEXDataLevelTopScore();
		ELVOVEXGameData gameData = ELVOVEXGameData.Instance;
		dataCurrent.social_id = gameData.User_ID;
		dataCurrent.name = gameData.User_Name;
		dataCurrent.score = GetCurrentScore();
		dataScoreUsers[newLength - 1] = dataCurrent;
		dataScoreUsers = dataScoreUsers.OrderByDescending(d => d.score).ToArray();
		StartCoroutine(StartCloneItem(dataScoreUsers));
	}

	int GetCurrentScore()
	{
		// GetValue gives null for a level with no entry, and then 0 for its "score", so such a
		// level shows a score of 0.
		Dictionary<string, int> dicData = ELVOVEXGameData.Instance.matchFruitData._dictionary_LevelSelect.GetValue(LevelManager.THIS.currentLevel);
		return dicData.GetValue("score");
	}

	/// <summary>
	/// Starts the clone item.
	/// </summary>
	/// <returns>The clone item.</returns>
	/// <param name="dataScoreUsers">Data score users.</param>
	IEnumerator StartCloneItem(ELVOVEXDataLevelTopScore[] dataScoreUsers)
	{
		string currentId = ELVOVEXGameData.Instance.User_ID;
		int i = 0;
		// Rank is the position plus one. currentUserIndex ends as the last item whose id matches
		// the local user.
		while (i < dataScoreUsers.Length)
		{
			if (currentId == dataScoreUsers[i].social_id)
			{
				currentUserIndex = i;
				CloneLevelScoreItem(dataScoreUsers[i], i + 1, true);
			}
			else
			{
				CloneLevelScoreItem(dataScoreUsers[i], i + 1, false);
			}
			i++;
		}
		ResizeContentGrid(dataScoreUsers.Length);
		StopLoadingText();
		// Waiting one frame lets the grid lay out the new items before SetPosition reads their
		// anchored positions.
		yield return null;
		ResetButtonMe();
		// Scrolls to the local user. With index -1, SetPosition returns without moving.
		SetPosition(currentUserIndex, true);
		isBusy = false;
	}
	
	void CloneLevelScoreItem(ELVOVEXDataLevelTopScore levelScore, int rank, bool isCurrentUser)
	{
		ELVOVEXMapFriendsScoreItem scoreItem = Instantiate(scoreItemPrefab);
		scoreItem.transform.SetParent(content);
		scoreItem.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		scoreItem.transform.localScale = Vector3.one;
		// Friends take their name from the loaded friend list and their picture from its profile
		// URL. The local user's name and picture come from the saved game data.
		if (!isCurrentUser)
		{
			scoreItem._textName.text = GetUserNameFromID(levelScore.social_id);
			facebookService.LoadProfileByURL(levelScore.social_id, ELVOVEXMapFacebookUsers.GetProfileUrlByID(levelScore.social_id), scoreItem._profileImage);
		}
		else
		{
			scoreItem._textName.text = CropNameText(ELVOVEXGameData.Instance.User_Name);
			facebookService.LoadProfileByURL(levelScore.social_id, ELVOVEXGameData.Instance.User_ProfileURL, scoreItem._profileImage);
		}
		scoreItem._textNo.text = string.Empty + rank;
		scoreItem._textScore.text = string.Empty + levelScore.score;
		friendsItems.Add(scoreItem);
	}

	/// <summary>
	/// Crops the name text.
	/// </summary>
	/// <returns>The name text.</returns>
	/// <param name="text">Text.</param>
	string CropNameText(string text)
	{
		// Names longer than 9 characters keep the first 9 plus a dot, so "ABCDEFGHIJK" becomes
		// "ABCDEFGHI.".
		string croppedText = text;
		if (text.Length > 9)
		{
			croppedText = text.Substring(0, 9);
			croppedText += ".";
		}
		return croppedText;
	}
	#endregion
	
	#region ASSIST FUNCTION
	
	/// <summary>
	/// Clears the content.
	/// </summary>
	void ClearContent()
	{
		if (friendsItems.Count > 0)
		{
			foreach (ELVOVEXMapFriendsScoreItem item in friendsItems)
			{
				Destroy(item.gameObject);
			}
			friendsItems.Clear();
		}
	}
	
	/// <summary>
	/// Gets the level top score from cache.
	/// </summary>
	/// <returns>The level top score from cache.</returns>
	/// <param name="level">Level.</param>
	ELVOVEXDataLevelTopScore[] GetLevelTopScoreFromCache(int level)
	{
		// The cache is searched oldest first, and the first entry for the level wins. A null
		// return means a miss.
		foreach (LevelUesrsBestScore elementLevel in listTopScore)
		{
			if (elementLevel.level == level)
			{
				return elementLevel.usersLevelScores;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Adds the level top score to cache.
	/// </summary>
	/// <param name="level">Level.</param>
	/// <param name="userTopScore">User top score.</param>
	void AddLevelTopScoreToCache(int level, ELVOVEXDataLevelTopScore[] userTopScore)
	{
		LevelUesrsBestScore levelUesrsBestScore = new LevelUesrsBestScore();
		levelUesrsBestScore.level = level;
		levelUesrsBestScore.usersLevelScores = userTopScore;
		listTopScore.Enqueue(levelUesrsBestScore);
		// The cache holds at most five levels. Adding a sixth drops the oldest one added, however
		// recently it was read.
		if (listTopScore.Count > 5)
		{
			listTopScore.Dequeue();
		}
	}
	
	/// <summary>
	/// Resizes the content grid.
	/// </summary>
	/// <param name="count">Count.</param>
	void ResizeContentGrid(int count)
	{
		float width = grid.cellSize.x + grid.spacing.x;
		int constraintCount = grid.constraintCount;
		// Width counts every column, a partial last one too: 9 items with a constraint of 2 and
		// cells of 100 plus spacing 10 give 5 * 110 = 550.
		float contentWidth = width * Mathf.CeilToInt((float)count / (float)constraintCount);
		content.sizeDelta = new Vector2(contentWidth, 0);
	}

	/// <summary>
	/// Gets the name of the user from I.
	/// </summary>
	/// <returns>The user name from I.</returns>
	/// <param name="id">Identifier.</param>
	string GetUserNameFromID(string id)
	{
		// An id that is not in the friend list gives an empty name.
		ELVOVEXFacebookFriendsUser[] facebookUsers = ELVOVEXMapFacebookUsers.facebookUserList.ToArray();
		foreach (ELVOVEXFacebookFriendsUser item in facebookUsers)
		{
			if (item.userId == id)
			{
				return CropNameText(item.userName);
			}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Resets the button me.
	/// </summary>
	/// <returns>The button me.</returns>
	void ResetButtonMe()
	{
		// The "me" button is shown only when the local user was found in the list.
		if (currentUserIndex == -1)
		{
			buttonMe.gameObject.SetActive(false);
		}
		else
		{
			buttonMe.gameObject.SetActive(true);
		}
	}
	
	#endregion
	
	#region ACTION FUCNTIONS

	public void GotoTopRank(RectTransform button)
	{
		if (isBusy)
		{
			return;
		}
		// isBusy is cleared when the scroll tween in SetPosition completes.
		isBusy = true;
		button.AnimationBobblePlay(() => 
		                           {
			SetPosition(0, true);
		});
	}

	/// <summary>
	/// Gotoes the me.
	/// </summary>
	public void GotoMe(RectTransform button)
	{
		if (isBusy)
		{
			return;
		}
		isBusy = true;
		// The button's Animator is switched off while the bobble runs and switched back on inside
		// the action.
		Animator anim = button.GetComponent<Animator>();
		if (anim != null)
		{
			anim.enabled = false;
		}
		button.AnimationBobblePlay(() => 
		                           {
			if (currentUserIndex != -1)
			{
				SetPosition(currentUserIndex, true);
			}
			if (anim != null)
			{
				anim.enabled = true;
			}
		});
	}
	
	void SetPosition(int index, bool isAnim)
	{
		// An out-of-range index, including -1, leaves both the scroll and isBusy unchanged.
		if (index >= content.childCount || index < 0)
		{
			return;
		}
		scrollRect.StopMovement();
		float contentWidth = content.sizeDelta.x;
		float viewWidth = scrollRect.GetComponent<RectTransform>().sizeDelta.x;
		float width = grid.cellSize.x + grid.spacing.x;
		// The target offset places the item one cell width from the left edge, then is clamped
		// between the end of the content and 0. With cells of 110, an item at x 550, content 1100
		// and view 330: -550 + 110 = -440, which lies inside [-770, 0], so the content moves to
		// -440.
		float screenPosition = -content.GetChild(index).GetComponent<RectTransform>().anchoredPosition.x + width;
		screenPosition = Mathf.Max(screenPosition, -contentWidth + viewWidth);
		screenPosition = Mathf.Min(0, screenPosition);
		if (isAnim)
		{
			LeanTween.move(content, new Vector2(screenPosition, 0), 0.3f).setOnComplete(() => 
			                                                                            {
				isBusy = false;
			});
		}
		else
		{
			// The immediate path does not clear isBusy. Only the tween's completion does.
			content.anchoredPosition3D = new Vector3(screenPosition, 0, 0);
		}
	}
	#endregion
}
