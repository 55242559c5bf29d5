/*
 * Wraps the game's HTTP calls to the game server in a MonoBehaviour so that requests can run as
 * coroutines. Form-encoded requests go through POST, which builds a WWWForm and starts
 * WaitForRequest. That coroutine passes the response text, or null when offline or on an error, to
 * a callback that each public method turns into a typed model. Pushing progress sends JSON through
 * PostJson instead and reports only success or failure. Results arrive only through callbacks:
 * after the request finishes, or at once when offline.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Newtonsoft.Json;
using System.IO;
using System.Net;
using System;
public class ELVOVEXServerParsingService : MonoBehaviour {
	private const string URL_UPDATE_USER = "https://api.fruitgame.example/gameserver/api/private/v1/player/4/update";
	private const string METHOD_CREATE_USER = "updateOrCreatePlayerWithId";
	private const string URL_GET_USERS = "https://api.fruitgame.example/gameserver/api/private/v1/player/login";
	private const string METHOD_GET_USER_BY_ID = "getPlayerJsonMatchingId";
	private const string URL_QUERY_TOP_SCORE = "https://api.fruitgame.example/gameserver/api/private/v1/player/{socialId}/level/{number}/score-board";
	private const string FIELD_PLAYER_ID = "social_id";
	private const string FIELD_NAME = "name";
	private const string FIELD_EMAIL = "email";
	private const string FIELD_PROGRESS_JSON = "progress_json";
	private const string FIELD_METHOD = "method";
	private const string FIELD_LIST_USER_ID = "id_list";
	private const string METHOD_GET_ALL_USER = "getPlayersJsonMatchingIds";
    /// <summary>
    /// Holds the last update URL built by PushPlayerData.
    /// </summary>
    string pushAPI = null;

    public void GetPlayerData(string player_id, string name, string email, System.Action<ELVOVEXDataServerModel> onComplete)
	{
		
		Dictionary<string, string> _post = new Dictionary<string, string>();



		_post[FIELD_PLAYER_ID] = player_id;
		_post[FIELD_NAME] = name;
		_post[FIELD_EMAIL] = email;
	

		// Sends social_id, name and email as form fields. The callback gets a model only when the
		// body is non-empty and its data field is present, and null otherwise.
		POST(URL_GET_USERS, _post, (string results) =>
		{
			if (onComplete != null)
			{
				ELVOVEXDataServerModel model = null;
				if (!string.IsNullOrEmpty(results))
				{
                    ELVOVEXDataRespone response = JsonConvert.DeserializeObject<ELVOVEXDataRespone>(results);
                    if (response.data!=null)
                    {
                        model = response.data;
                    }
				  
				}
				onComplete(model);
			}

		}
		);
	}

	public void PushPlayerData(ELVOVEXModelPushToServer dataModel, System.Action<bool> onComplete)
	{
		string data = JsonConvert.SerializeObject(dataModel);
        string player_id = ELVOVEXGameData.Instance.User_ID;

        // The update URL embeds the current user's ID from the game data, not an ID taken from
        // dataModel.
        pushAPI = "https://api.fruitgame.example/gameserver/api/private/v1/player/" + player_id + "/update";
      
         StartCoroutine(PostJson(pushAPI, data, (bool result) =>
         {
             onComplete(result);

         }));
     


	}

   



    IEnumerator PostJson(string db_url, string json_data, System.Action<bool> oncomplete)
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/json");
        headers.Add("Cookie", "Our session cookie");

        byte[] pData = System.Text.Encoding.UTF8.GetBytes(json_data);
        // Passing a byte body makes WWW send a POST with these headers. Success means only that
        // error stayed null; the response body is not read.
        WWW webRequest = new WWW(db_url, pData, headers);
        yield return webRequest;

        if (webRequest.error == null)
        {

            if (oncomplete != null)
            {
                oncomplete(true);
            }
        }
        else
        {
            if (oncomplete != null)
            {
                oncomplete(false);

            }
            
        }
    }






    public void GetUsersBestScoreOnLevel(string playerID, ELVOVEXFacebookFriendsUser[] facebookUsers, int level, System.Action<ELVOVEXDataLevelTopScore[]> onComplete)
	{
		Dictionary<string, string> _post = new Dictionary<string, string>();

		// Friends are sent as indexed fields next to sort=desc; for example, two friends give
		// friends[0] and friends[1].
		_post["sort"] =   "desc";

		for (int i = 0; i < facebookUsers.Length; i++)
		{
			_post["friends["+i+"]"] = facebookUsers[i].userId;
		}

		// Both placeholders in the template are filled by plain string replacement, so level 7
		// becomes the text "7".
		string url = URL_QUERY_TOP_SCORE.Replace("{socialId}", playerID);
		url = url.Replace("{number}", "" + level);

		POST(url, _post, (string results) =>
		{
			if (onComplete != null)
			{
				ELVOVEXDataLevelTopScore[] model = null;
				if (!string.IsNullOrEmpty(results))
				{
                    ELVOVEXDataResponeScoreBoard response = JsonConvert.DeserializeObject<ELVOVEXDataResponeScoreBoard>(results);
                    if (response.data!=null)
                    {
                        // The list from the response is copied into an array for the callback.
                        model = response.data.ToArray();
                    }
                }
				onComplete(model);
			}

		}
		);
	}

	public void GetFriendTopLevel(string playerID, ELVOVEXFacebookFriendsUser[] friends, System.Action<List<ELVOVEXFriendTopLevel>> onComplete)
	{
		Dictionary<string, string> _post = new Dictionary<string, string>();

		_post["sort"] = "desc";

		for (int i = 0; i < friends.Length; i++)
		{
			_post["friends[" + i + "]"] = friends[i].userId;
		}

		string url = "https://api.fruitgame.example/gameserver/api/private/v1/player/" + playerID + "/friends-highest-level";


		POST(url, _post, (string results) =>
		{
			if (onComplete != null)
			{
				List<ELVOVEXFriendTopLevel> model = null;
				if (!string.IsNullOrEmpty(results))
				{
                    ELVOVEXDataResponeFriendTopLevel response = JsonConvert.DeserializeObject<ELVOVEXDataResponeFriendTopLevel>(results);
                    if (response.data!=null)
                    {
                        model = response.data;
                    }
                }
				onComplete(model);
			}

		}
		);
	}

    /// <summary>
    /// Unlike POST, GET does not check connectivity before it starts the request.
    /// </summary>
    public WWW GET(string url, System.Action<string> onComplete )
    {
        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(www, onComplete));
        return www;
    }
	private WWW POST(string url, Dictionary<string,string> post, System.Action<string> onComplete)
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			WWWForm form = new WWWForm();
			foreach (KeyValuePair<string, string> post_arg in post)
			{
				form.AddField(post_arg.Key, post_arg.Value);
			}
			WWW www = new WWW(url, form);

			StartCoroutine(WaitForRequest(www, onComplete));
			return www;
		}
		else
		{
            onComplete(null);
			return null;
		}
	}
	private IEnumerator WaitForRequest(WWW www, System.Action<string> onComplete)
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			// Yielding a WWW suspends the coroutine until the request completes.
			yield return www;
			// check for errors
			if (www.error == null && www.isDone)
			{
				// The raw body text goes to the callback, and parsing is left to the caller's
				// lambda.
				onComplete(www.text);
			}
			else
			{
				onComplete(null);
			}
			

		}
		else
		{
			onComplete(null);
		}
	}
    /// <summary>
    /// Works synchronously, blocking while it writes the JSON body and reads the reply. The result
    /// is true only when GetResponse and the read do not throw; if either throws, the exception
    /// leaves the method and callback is never called.
    /// </summary>
    void POSTDATA(string json_data, string url, System.Action<bool> callback)
    {
        HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);

        httpWebRequest.ContentType = "application/json";
        httpWebRequest.Method = "POST";

        bool returnResult = false;
        using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
        {

            streamWriter.Write(json_data);
            streamWriter.Flush();
            streamWriter.Close();
        }

        var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
        using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
        {
            var result = streamReader.ReadToEnd();
            returnResult = true;

        }

        callback(returnResult);

  

    }








}
