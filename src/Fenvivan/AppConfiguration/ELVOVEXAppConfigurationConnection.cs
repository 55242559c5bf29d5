using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

namespace Fenvivan.AppConfiguration
{
	public class ELVOVEXAppConfigurationConnection : MonoBehaviour
	{
		private const string URL_APP_CONFIG = "http://www.appconfig.example/ads/adsconfig.json";

		public static System.Action<bool> OnConnectingComplete;

		/// <summary>
		/// Starts the connection to get data configuration of app
		/// </summary>
		public void StartConnection()
		{
			// Without network the callback reports false and this object destroys itself at once;
			// a coroutine run never destroys it.
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				StartCoroutine(Connection());
			}
			else
			{
				InvokeConnectionCallBack(false);
				Destroy(gameObject);
			}
		}

		IEnumerator Connection()
		{
			WWW w = new WWW(URL_APP_CONFIG);
			yield return w;
			// On success the parsed config replaces the game data before listeners are told; empty
			// text leaves the old config and still reports true. Text that is not JSON (an error
			// page) leaves the old config and reports false.
			if (w.isDone && w.error == null)
			{
				bool isSuccess = true;
				try
				{
					ConnectSuccess(w.text);
				}
				catch (JsonException)
				{
					isSuccess = false;
				}
				InvokeConnectionCallBack(isSuccess);
			}
			else
			{
				InvokeConnectionCallBack(false);
			}
			yield return null;
		}

		/// <summary>
		/// Deserializes the downloaded data from url and save app config data in game data
		/// </summary>
		/// <param name="data">Data.</param>
		private void ConnectSuccess(string data)
		{
			if (!string.IsNullOrEmpty(data))
			{
				ELVOVEXAppConfigurationData appConfigData = JsonConvert.DeserializeObject<ELVOVEXAppConfigurationData>(data);
				ELVOVEXGameData.Instance.appConfigurationData = appConfigData;
			}
		}

		/// <summary>
		/// Invokes the connection call back.
		/// </summary>
		/// <param name="isSuccess">If set to <c>true</c> is success.</param>
		private void InvokeConnectionCallBack(bool isSuccess)
		{
			if(OnConnectingComplete != null){
				OnConnectingComplete(isSuccess);
			}
		}
	}
}
