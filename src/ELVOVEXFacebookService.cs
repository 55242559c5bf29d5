using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Social login over the Facebook SDK: login and logout, permissions, the player's profile, friends and
/// their scores, and profile pictures cached in the persistent data folder.
/// </summary>
public class ELVOVEXFacebookService
{
    public const string USER_FRIENDS_PERMISSION = "user_friends";
    public const string PUBLISH_ACTIONS_PERMISSION = "publish_actions";
    private static readonly string[] LOGIN_PERMISSIONS = { "public_profile", "email", USER_FRIENDS_PERMISSION };
    private const string PROFILE_IMAGE_PREFIX = "FBProfile_";

    public event Action LoginCompletedCallBack;
    public event Action LoginFailCallBack;

    /// <summary>
    /// Calls asked for before the SDK finished initialising, run once it has.
    /// </summary>
    private Action _onInitialized;

    public ELVOVEXFacebookService()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(() =>
            {
                Action pending = _onInitialized;
                _onInitialized = null;
                if (pending != null) pending();
            });
        }
    }

    private void WhenInitialized(Action action)
    {
        if (FB.IsInitialized) action();
        else _onInitialized += action;
    }

    private static bool IsSuccess(IResult result)
    {
        return result != null && string.IsNullOrEmpty(result.Error) && !result.Cancelled;
    }

    #region LOGIN / LOGOUT

    /// <summary>
    /// Logs in and raises LoginCompletedCallBack or LoginFailCallBack.
    /// </summary>
    public void PerformLogin()
    {
        PerformFacebookLogin((ELVOVEXFacebookResult result) =>
        {
            if (result.IsSuccessful)
            {
                if (LoginCompletedCallBack != null) LoginCompletedCallBack();
            }
            else if (LoginFailCallBack != null)
            {
                LoginFailCallBack();
            }
        });
    }

    public void PerformFacebookLogin(ELVOVEXFacebookDelegate callback)
    {
        WhenInitialized(() => FB.LogInWithReadPermissions(LOGIN_PERMISSIONS, (ILoginResult result) =>
        {
            callback(new ELVOVEXFacebookResult(IsSuccess(result) && FB.IsLoggedIn));
        }));
    }

    public void PerformFacebookLogout(Action callback)
    {
        FB.LogOut();
        callback();
    }

    public bool IsUserLogin()
    {
        return FB.IsLoggedIn;
    }

    /// <summary>
    /// Reads the player's id, name, e-mail and picture address into ELVOVEXGameData, then calls back
    /// whether or not the request succeeded.
    /// </summary>
    public void GetName(Action callback)
    {
        FB.API("me?fields=id,name,email,picture", HttpMethod.GET, (IGraphResult result) =>
        {
            if (IsSuccess(result))
            {
                IDictionary<string, object> me = result.ResultDictionary;
                ELVOVEXGameData data = ELVOVEXGameData.Instance;
                data.User_ID = GetString(me, "id");
                data.User_Name = GetString(me, "name");
                data.User_Email = GetString(me, "email");
                data.User_ProfileURL = GetPictureUrl(me);
            }
            callback();
        });
    }

    #endregion

    #region PERMISSIONS

    public bool ContainsPermission(string permission)
    {
        AccessToken token = AccessToken.CurrentAccessToken;
        return token != null && token.Permissions.Contains(permission);
    }

    public void PerformRequestUserFriendsPermission(ELVOVEXFacebookDelegate callback)
    {
        WhenInitialized(() => FB.LogInWithReadPermissions(new[] { USER_FRIENDS_PERMISSION }, (ILoginResult result) =>
        {
            callback(new ELVOVEXFacebookResult(IsSuccess(result) && ContainsPermission(USER_FRIENDS_PERMISSION)));
        }));
    }

    public void PerformRequestPublishPermission(ELVOVEXFacebookDelegate callback)
    {
        WhenInitialized(() => FB.LogInWithPublishPermissions(new[] { PUBLISH_ACTIONS_PERMISSION }, (ILoginResult result) =>
        {
            callback(new ELVOVEXFacebookResult(IsSuccess(result) && ContainsPermission(PUBLISH_ACTIONS_PERMISSION)));
        }));
    }

    #endregion

    #region FRIENDS

    /// <summary>
    /// The app's scores of the player and the friends; a failed request gives an unsuccessful result.
    /// </summary>
    public void PerformFetchUserFriendsScore(ELVOVEXFacebookDelegate callback)
    {
        FB.API("app/scores?fields=score,user", HttpMethod.GET, (IGraphResult result) =>
        {
            if (!IsSuccess(result))
            {
                callback(new ELVOVEXFacebookResult(false));
                return;
            }
            List<ELVOVEXFacebookUser> users = new List<ELVOVEXFacebookUser>();
            foreach (IDictionary<string, object> entry in GetData(result))
            {
                IDictionary<string, object> user = (IDictionary<string, object>)entry["user"];
                ELVOVEXFacebookUser fbUser = new ELVOVEXFacebookUser();
                fbUser.userId = GetString(user, "id");
                fbUser.userName = GetString(user, "name");
                fbUser.score = Convert.ToInt32(entry["score"]);
                users.Add(fbUser);
            }
            callback(new ELVOVEXFacebookResult(true, users));
        });
    }

    /// <summary>
    /// The friends who also play, with their picture addresses; null when the request fails.
    /// </summary>
    public void GetAllFriendsWithoutPublicPermission(Action<List<ELVOVEXFacebookFriendsUser>> callback)
    {
        FB.API("me/friends?fields=id,name,picture", HttpMethod.GET, (IGraphResult result) =>
        {
            if (!IsSuccess(result))
            {
                callback(null);
                return;
            }
            List<ELVOVEXFacebookFriendsUser> friends = new List<ELVOVEXFacebookFriendsUser>();
            foreach (IDictionary<string, object> entry in GetData(result))
            {
                ELVOVEXFacebookFriendsUser friend = new ELVOVEXFacebookFriendsUser();
                friend.userId = GetString(entry, "id");
                friend.userName = GetString(entry, "name");
                friend.profileUrl = GetPictureUrl(entry);
                friends.Add(friend);
            }
            callback(friends);
        });
    }

    private static IEnumerable<IDictionary<string, object>> GetData(IGraphResult result)
    {
        return ((IEnumerable<object>)result.ResultDictionary["data"]).OfType<IDictionary<string, object>>();
    }

    private static string GetString(IDictionary<string, object> dictionary, string key)
    {
        object value;
        return dictionary.TryGetValue(key, out value) && value != null ? value.ToString() : string.Empty;
    }

    /// <summary>
    /// The Graph "picture" field is {"data": {"url": ...}}.
    /// </summary>
    private static string GetPictureUrl(IDictionary<string, object> user)
    {
        IDictionary<string, object> picture = (IDictionary<string, object>)user["picture"];
        return GetString((IDictionary<string, object>)picture["data"], "url");
    }

    #endregion

    #region PROFILE PICTURES

    /// <summary>
    /// Shows the picture of this id, downloaded from url the first time and from the cache afterwards.
    /// </summary>
    public void LoadProfileByURL(string id, string url, Image image)
    {
        ELVOVEXGameSystem.Instance.StartCoroutine(IELoadProfileByURL(id, url, image));
    }

    private IEnumerator IELoadProfileByURL(string id, string url, Image image)
    {
        if (SetImageFromCache(id, image) || string.IsNullOrEmpty(url)) yield break;
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error)) SaveAndSetImage(id, www.bytes, image);
    }

    /// <summary>
    /// Shows the picture of this user, asked of the Graph API the first time and from the cache afterwards.
    /// </summary>
    public IEnumerator LoadUserImageRoundWithCache(string id, Image image)
    {
        if (SetImageFromCache(id, image)) yield break;
        IGraphResult picture = null;
        FB.API(id + "/picture?type=square&width=128&height=128", HttpMethod.GET, (IGraphResult result) => picture = result);
        while (picture == null) yield return null;
        if (IsSuccess(picture) && picture.Texture != null) SaveAndSetImage(id, picture.Texture.EncodeToPNG(), image);
    }

    /// <summary>
    /// Deletes every cached profile picture, so the next showing downloads them again.
    /// </summary>
    public void ClearProfilesImageCache()
    {
        foreach (string file in Directory.GetFiles(Application.persistentDataPath, PROFILE_IMAGE_PREFIX + "*"))
        {
            File.Delete(file);
        }
    }

    private static string ImagePath(string id)
    {
        return Path.Combine(Application.persistentDataPath, PROFILE_IMAGE_PREFIX + id + ".png");
    }

    private static bool SetImageFromCache(string id, Image image)
    {
        string path = ImagePath(id);
        return !string.IsNullOrEmpty(id) && File.Exists(path) && SetImage(File.ReadAllBytes(path), image);
    }

    private static void SaveAndSetImage(string id, byte[] png, Image image)
    {
        if (!string.IsNullOrEmpty(id) && SetImage(png, image))
        {
            File.WriteAllBytes(ImagePath(id), png);
        }
    }

    private static bool SetImage(byte[] png, Image image)
    {
        Texture2D texture = new Texture2D(2, 2);
        if (!texture.LoadImage(png)) return false;
        // The row or dialog may have been closed during the download.
        if (image != null)
        {
            image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
        return true;
    }

    #endregion
}
