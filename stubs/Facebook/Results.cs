// Stand-in for the Facebook SDK's result types (Facebook.Unity: IResult, ILoginResult, IGraphResult, IShareResult, AccessToken, FacebookDelegate).
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	/// <summary>
	/// This stub has only GET, while the SDK's HttpMethod also has POST and DELETE.
	/// </summary>
	public enum HttpMethod { GET }

	public interface IResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult
	{
	}

	public interface IGraphResult : IResult
	{
		Texture2D Texture { get; }
	}

	public interface IShareResult : IResult
	{
	}

	/// <summary>
	/// In this stub the token carries only the user id and permissions, with none of the token
	/// string or expiry time that the SDK's AccessToken has.
	/// </summary>
	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string UserId { get; internal set; }
		public IEnumerable<string> Permissions { get; internal set; }
	}

	/// <summary>One result object for every kind of answer; the JSON body is parsed into plain dictionaries and lists, as the SDK does.</summary>
	internal class StandInResult : ILoginResult, IGraphResult, IShareResult
	{
		public string Error { get; private set; }
		public IDictionary<string, object> ResultDictionary { get; private set; }
		public string RawResult { get; private set; }
		public bool Cancelled { get; internal set; }
		public Texture2D Texture { get; internal set; }

		public StandInResult(JToken body, string error = null)
		{
			Error = error;
			if (error != null) body = new JObject { ["error"] = new JObject { ["message"] = error } };
			RawResult = body.ToString(Formatting.None);
			ResultDictionary = Plain(body) as IDictionary<string, object>;
		}

		private static object Plain(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JProperty p in ((JObject)token).Properties()) dict[p.Name] = Plain(p.Value);
					return dict;
				case JTokenType.Array:
					List<object> list = new List<object>();
					foreach (JToken t in (JArray)token) list.Add(Plain(t));
					return list;
				case JTokenType.Null:
					return null;
				default:
					return ((JValue)token).Value;
			}
		}
	}
}
