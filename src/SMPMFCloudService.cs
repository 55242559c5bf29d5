/*
 * Authenticates with the cloud, then pulls the save stored under the game data's cloud key and
 * reports back through two static actions. SetCloudManager must be called before Initialize. A
 * finished pull, successful or not, and a failed authentication both raise _onCloudFinishAction; a
 * pull timeout raises _onCloudTimeOut.
 */
using System;
using UnityEngine;
using Fenvivan.Cloud;
using Fenvivan.Utilities;
using Fenvivan.MatchFruit;

/// <summary>
/// SMPMF cloud service.
/// </summary>
public class SMPMFCloudService : MonoBehaviour
{
	private ELVOVEXCloudManager _cloudManager;

	public static Action _onCloudFinishAction, _onCloudTimeOut;


	public void SetCloudManager (ELVOVEXCloudManager cloudManager)
	{
		_cloudManager = cloudManager;
	}

	public void Initialize ()
	{
		_cloudManager.awareDelegate.DidFinishDownloadFile += OnPullCloudComplete;
		_cloudManager.awareDelegate.DidFinishAuthenticate += OnAuthenticateComplete;
		_cloudManager.Authenticate ();

		_cloudManager.awareDelegate.PullingTimeOut += FinishInTimeOut;
	}


	private void OnPullCloudComplete (bool isSuccess, object cloudData)
	{
		FinishCLoudAction ();
	}

	private void OnAuthenticateComplete (bool isSuccess)
	{
		// Unsubscribes on the first result, so later authentication events are not handled here.
		_cloudManager.awareDelegate.DidFinishAuthenticate -= OnAuthenticateComplete;


		if (isSuccess) {
			_cloudManager.PullFileFromCloud (ELVOVEXGameData.KEY_CLOUD_DATA);
		} else {
			FinishCLoudAction ();
		}
	}

	private void FinishCLoudAction ()
	{
		if (_onCloudFinishAction != null) {
			_onCloudFinishAction ();
		}
	}

	private void FinishInTimeOut ()
	{

		if (_onCloudTimeOut != null) {
			_onCloudTimeOut ();
		}
	}
}
