/*
 * Places Facebook friends' avatars beside level buttons on the level map and switches between the
 * online and offline profile panels. Initialize removes placed items. When online and logged in it
 * shows the online panel, checks the image-cache age and requests friends. The friend list is
 * stored statically and sent to the server for each friend's top level. The reply is then grouped
 * per map level into one item each. Login and logout events rerun Initialize or clear the map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Plugins.SmartLevelsMap.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class ELVOVEXMapFacebookUsers : MonoBehaviour {

    /// <summary>
    /// Points at Initialize only while this component is enabled, so other code can request a
    /// refresh only then.
    /// </summary>
    public static System.Action RequestFacebookFriends;

    /// <summary>
    /// Raised after every friends reply, including an empty or null list.
    /// </summary>
    public static System.Action OnRequestFriendsComplete;

    [SerializeField]
    private ELVOVEXMapFriendUserItem _userItemPrefab;

    [SerializeField]
    private RectTransform _content;

    [SerializeField]
    private GameObject _userProfileOffline;

    [SerializeField]
    private GameObject _userProfileOnline;

    /// <summary>
    /// A world-space x offset placing an item to the right of its level button.
    /// </summary>
    private float _distanceFromLevel = 0.45f;

    private List<ELVOVEXMapFriendUserItem> userItems = new List<ELVOVEXMapFriendUserItem>(); 

    /// <summary>
    /// Static and read by ELVOVEXMapFriendUserItem through GetProfileUrlByID. It is replaced only
    /// when a non-empty list arrives, so an empty reply keeps the previous friends.
    /// </summary>
    public static List<ELVOVEXFacebookFriendsUser> facebookUserList = new List<ELVOVEXFacebookFriendsUser>();
	
	private void Start ()
    {

        Initialize();
    }
    private void OnEnable()
    {
        ELVOVEXGameSystem.OnLogoutComplete += OnLogoutFacebook;
        ELVOVEXGameSystem.OnLoginComplete += OnLoginFacebook;

        RequestFacebookFriends = Initialize;
    }

    private void OnDisable()
    {
        ELVOVEXGameSystem.OnLogoutComplete -= OnLogoutFacebook;
        ELVOVEXGameSystem.OnLoginComplete -= OnLoginFacebook;
        RequestFacebookFriends = null;
    }

    public void Initialize()
    {
        // Clearing first prevents duplicate items when Initialize runs again, for example after a
        // login.
        ClearUserItems();
        
        ELVOVEXFacebookService facebookService = ELVOVEXGameSystem.Instance.facebookService;

        if (Application.internetReachability != NetworkReachability.NotReachable && facebookService.IsUserLogin())
        {
            SetProfileOnlineMode(true);
            CheckExpireCache();
            facebookService.GetAllFriendsWithoutPublicPermission(FriendRecivceFromFacebook);
        }
        else
        {
            SetProfileOnlineMode(false);
        }  
    }

    private IEnumerator LoadCurrentUserProfileImage()
    {
        // Waits one frame before reading the current user's id and picture URL.
        yield return null;
        var currentId = ELVOVEXGameData.Instance.User_ID;
        var profileURL = ELVOVEXGameData.Instance.User_ProfileURL;
        // The online panel's first child must carry the Image that receives the current user's
        // picture.
        Image profilePicture = _userProfileOnline.transform.GetChild(0).GetComponent<Image>();
        ELVOVEXGameSystem.Instance.facebookService.LoadProfileByURL(currentId, profileURL, profilePicture);
    }

    private void FriendRecivceFromFacebook(List<ELVOVEXFacebookFriendsUser> list_friend)
    {
        if (list_friend != null && list_friend.Count > 0)
        {
            string currentUserId = ELVOVEXGameData.Instance.User_ID;

            facebookUserList.Clear();

            facebookUserList.AddRange(list_friend);

            // The server is queried only for a non-empty list. The current user's picture below
            // loads either way.
            ELVOVEXGameSystem.Instance.serverParsingService.GetFriendTopLevel(currentUserId, list_friend.ToArray(), OnPullFriendTopLevelComplete);

        }

        if(OnRequestFriendsComplete != null)
        {
            OnRequestFriendsComplete();
        }

        StopCoroutine(LoadCurrentUserProfileImage());
        StartCoroutine(LoadCurrentUserProfileImage());
    }

    private void OnPullFriendTopLevelComplete(List<ELVOVEXFriendTopLevel> friendTopLevel)
    {
        if (friendTopLevel != null)
        {
            StartCoroutine(StartCloneMapUserItem(friendTopLevel));
        }
    }

    private IEnumerator StartCloneMapUserItem(List<ELVOVEXFriendTopLevel> friendsList)
    {
        // Walks the levels in map order, placing each friend once and stopping once the list is
        // empty.
        List<MapLevel> mapLevelList = LevelsMap.Instance.GetMapLevels();

        int levelCount = mapLevelList.Count;
        
        for (int i = 0; i < levelCount; i++)
        {
            if(friendsList.Count == 0)  break;

            MapLevel mapLevel = mapLevelList[i];

            // A friend whose number is below the level count appears at the next level. A friend
            // at exactly the level count appears at that last level. With 20 levels, number 5 goes
            // to level 6 and number 20 to level 20.
            ELVOVEXFriendTopLevel[] usersSortList = friendsList
                .Where(user => ((levelCount == user.number && user.number == mapLevel.Number) || 
                               (levelCount != user.number && user.number + 1 == mapLevel.Number))).ToArray();

            if (usersSortList == null || usersSortList.Length == 0) continue;           
           
            // A single item per level shows every friend matched there, and the item itself
            // displays at most four.
            CloneMapListUser(usersSortList, mapLevel.buttonLevel.transform);

            foreach (var user in usersSortList)
            {
                // Removes placed friends from the list received from the server, so a friend is
                // never cloned at a second level.
                friendsList.Remove(user);
            }
        }

        // All items are created in the same frame. The single yield only ends the coroutine.
        yield return null;
    }

    private void SetProfileOnlineMode(bool isOnline)
    {
        _userProfileOffline.SetActive(!isOnline);
        _userProfileOnline.SetActive(isOnline);
    }

    private void CloneMapListUser(ELVOVEXFriendTopLevel[] users, Transform levelTransform)
    {
        var userItem = Instantiate(_userItemPrefab);
        Transform t = userItem.transform;
        t.SetParent(_content);
        t.localScale = Vector3.one;
        // Converting through Vector2 drops z, so the item is placed at z = 0 beside the button.
        Vector2 vector = levelTransform.position;
        vector.x += _distanceFromLevel;
        t.position = vector;
        userItem.Initialize(users);
        userItems.Add(userItem);
    }

    private void CheckExpireCache()
    {
        string dateString = PlayerPrefs.GetString("MF_FB_LOGIN_DATE", string.Empty);
        DateTime cacheDate;
        // Without a stored date nothing happens. A date 7 or more days old, for example 7.2 days,
        // clears the profile-image cache and stores today's date. A date 6.5 days old keeps the
        // cache.
        if (dateString != string.Empty)
        {
            cacheDate = DateTime.Parse(dateString);
            if ((DateTime.Now - cacheDate).TotalDays >= 7) //7 day
            {
                ELVOVEXGameSystem.Instance.facebookService.ClearProfilesImageCache();
                PlayerPrefs.SetString("MF_FB_LOGIN_DATE", DateTime.Now.ToShortDateString());
                PlayerPrefs.Save();
            }
        }
    }

    private void OnLogoutFacebook()
    {
        SetProfileOnlineMode(false);
        ClearUserItems();
    }

    private void OnLoginFacebook(bool isSuccess)
    {
        if (isSuccess == true)
        {
            Initialize();
        }
    }

    private void ClearUserItems()
    {
        // Destroyed items are removed from the list so a later clear does not touch them again.
        if(userItems.Count == 0)    return;
        
        foreach (ELVOVEXMapFriendUserItem item in userItems)
        {
            Destroy(item.gameObject);
        }
        userItems.Clear();
    }

    /// <summary>
    /// Linear search over the static friend list. An unknown id returns an empty string.
    /// </summary>
    public static string GetProfileUrlByID(string id)
    {
        foreach (ELVOVEXFacebookFriendsUser user in facebookUserList)
        {
            if (user.userId == id)
            {
                return user.profileUrl;
            }
        }
        return string.Empty;
    }

}
