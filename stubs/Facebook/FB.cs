// Stand-in for the Facebook SDK's FB class (init, login, logout, Graph API, share), answering from a local account file.
// The setting FB_STANDIN_ACCOUNT names a JSON file; without it every login fails. Format:
// {"id":"1001","name":"Ann","email":"ann@mail.test","locale":"en_US","score":120,
//  "currency":{"user_currency":"EUR","usd_exchange":1.1,"usd_exchange_inverse":0.91,"currency_offset":100},
//  "grants":["public_profile","email","user_friends","publish_actions"],   (permissions the user accepts when asked)
//  "picture":"http://graph.facebook.com/1001/picture?type=large",         (optional; this address is the default)
//  "friends":[{"id":"1002","name":"Bob","picture":"...","score":300}]}
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Facebook.Unity
{
	public static class FB
	{
		private const string SessionFile = "fb_standin_session.json";

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null; }
		}

		public static void Init(Action onInitComplete)
		{
			PlayerLoop.Later(() =>
			{
				IsInitialized = true;
				RestoreSession();
				// A null callback throws here, whereas the Facebook SDK's Init takes its
				// completion callback as optional.
				onInitComplete();
			});
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			LogIn(permissions, callback);
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			LogIn(permissions, callback);
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
			File.Delete(SessionPath());
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
		{
			// This stub ignores the method and formData, so every call is answered as a read of
			// me, me/friends, app/scores or a picture, while the SDK sends the request to the
			// Graph API with that method and form.
			PlayerLoop.Later(() =>
			{
				JObject account = LoadAccount();
				AccessToken token = AccessToken.CurrentAccessToken;
				string path = query.Split('?')[0];
				if (token == null || account == null || (string)account["id"] != token.UserId)
				{
					Answer(callback, new StandInResult(null, "An active access token must be used to query information about the current user."));
				}
				else if (path.EndsWith("/picture"))
				{
					LoadPicture(PictureUrl(account, path.Substring(0, path.Length - 8)), callback);
				}
				else
				{
					string error;
					JToken body = Graph(account, token, path, Fields(query), out error);
					Answer(callback, new StandInResult(body, error));
				}
			});
		}

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, FacebookDelegate<IShareResult> callback)
		{
			// Nobody is there to confirm the share dialog, so it comes back cancelled.
			Debug.Log("[FB] share dialog: " + contentURL + " \"" + contentTitle + "\" " + contentDescription);
			PlayerLoop.Later(() =>
			{
				StandInResult result = new StandInResult(new JObject { ["cancelled"] = true });
				result.Cancelled = true;
				callback(result);
			});
		}

		private static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			List<string> asked = permissions.ToList();
			// No login dialog appears in this stub and a login is never reported as cancelled; the
			// answer comes on a later frame with the account file's grants, where the SDK lets the
			// user approve or cancel.
			PlayerLoop.Later(() =>
			{
				JObject account = LoadAccount();
				if (account == null)
				{
					Answer(callback, new StandInResult(null, "Login failed: no Facebook account on this device (setting FB_STANDIN_ACCOUNT)."));
					return;
				}
				// The user grants what was asked and the account accepts, on top of what an earlier login of the same account granted.
				HashSet<string> grants = new HashSet<string>(Strings(account["grants"])) { "public_profile" };
				AccessToken old = AccessToken.CurrentAccessToken;
				HashSet<string> granted = new HashSet<string> { "public_profile" };
				if (old != null && old.UserId == (string)account["id"]) granted.UnionWith(old.Permissions);
				granted.UnionWith(asked.Where(grants.Contains));
				SetToken((string)account["id"], granted);
				File.WriteAllText(SessionPath(), new JObject { ["id"] = (string)account["id"], ["permissions"] = new JArray(granted) }.ToString());
				Answer(callback, new StandInResult(new JObject { ["user_id"] = (string)account["id"] }));
			});
		}

		private static void SetToken(string userId, IEnumerable<string> permissions)
		{
			AccessToken.CurrentAccessToken = new AccessToken
			{
				UserId = userId,
				Permissions = permissions.ToList()
			};
		}

		/// <summary>The SDK keeps the session on the device: a later run is still logged in to the same account.</summary>
		private static void RestoreSession()
		{
			JObject account = LoadAccount();
			if (AccessToken.CurrentAccessToken != null || account == null || !File.Exists(SessionPath())) return;
			JObject session = JObject.Parse(File.ReadAllText(SessionPath()));
			if ((string)session["id"] == (string)account["id"]) SetToken((string)session["id"], Strings(session["permissions"]));
		}

		/// <summary>Answers me (its fields), me/friends (needs user_friends) and app/scores (the player and the friends, best first).</summary>
		private static JToken Graph(JObject account, AccessToken token, string path, string[] fields, out string error)
		{
			error = null;
			JArray friends = token.Permissions.Contains("user_friends") ? (account["friends"] as JArray ?? new JArray()) : new JArray();
			if (path == "me") return User(account, fields.Where(f => f != "email" || token.Permissions.Contains("email")));
			if (path == "me/friends") return new JObject { ["data"] = new JArray(friends.Select(f => User(f, fields))) };
			if (path == "app/scores")
			{
				return new JObject
				{
					["data"] = new JArray(new JToken[] { account }.Concat(friends).OrderByDescending(p => (int?)p["score"] ?? 0).Select(p => new JObject
					{
						["user"] = new JObject { ["id"] = p["id"], ["name"] = p["name"] },
						["score"] = (int?)p["score"] ?? 0
					}))
				};
			}
			error = "Unsupported Graph path: " + path;
			return null;
		}

		private static JObject User(JToken user, IEnumerable<string> fields)
		{
			JObject o = new JObject();
			foreach (string field in fields)
			{
				if (field == "picture") o["picture"] = new JObject { ["data"] = new JObject { ["url"] = PictureUrl(user, (string)user["id"]) } };
				else if (user[field] != null) o[field] = user[field];
			}
			return o;
		}

		private static string PictureUrl(JToken account, string id)
		{
			if (id == "me") id = (string)account["id"];
			JToken user = (string)account["id"] == id ? account : (account["friends"] ?? new JArray()).FirstOrDefault(f => (string)f["id"] == id);
			string url = user == null ? null : (string)user["picture"];
			return string.IsNullOrEmpty(url) ? "http://graph.facebook.com/" + id + "/picture?type=large" : url;
		}

		/// <summary>Downloads the picture through the engine's WWW (so UNITY_WWW_BASE applies) and answers when it is done.</summary>
		private static void LoadPicture(string url, FacebookDelegate<IGraphResult> callback)
		{
			WWW www = new WWW(url);
			Action poll = null;
			poll = () =>
			{
				if (!www.isDone)
				{
					PlayerLoop.Later(poll);
					return;
				}
				StandInResult result = string.IsNullOrEmpty(www.error) ? new StandInResult(new JObject { ["url"] = url }) : new StandInResult(null, www.error);
				if (result.Error == null) result.Texture = www.texture;
				Answer(callback, result);
			};
			poll();
		}

		private static string[] Fields(string query)
		{
			int q = query.IndexOf('?');
			if (q < 0) return new string[0];
			string pair = query.Substring(q + 1).Split('&').FirstOrDefault(p => p.StartsWith("fields="));
			return pair == null ? new string[0] : pair.Substring(7).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		}

		private static JObject LoadAccount()
		{
			return StandInSettings.JsonFile("FB_STANDIN_ACCOUNT");
		}

		private static IEnumerable<string> Strings(JToken array)
		{
			return array == null ? Enumerable.Empty<string>() : array.Select(t => (string)t);
		}

		private static string SessionPath()
		{
			return Path.Combine(Application.persistentDataPath, SessionFile);
		}

		private static void Answer<T>(FacebookDelegate<T> callback, StandInResult result) where T : IResult
		{
			callback((T)(IResult)result);
		}
	}
}
