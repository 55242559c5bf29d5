/*
 * Drives the startup loading scene and loads main once saved data is settled. Awake creates the
 * sound object, prepares the version update manager and subscribes to server-pull and cloud
 * events. A new local save waits for the app configuration connection to set starting gems and
 * start the cloud service, whose finish loads main. An existing save is loaded, and a server pull
 * starts once Facebook is initialized; no network or a ten-second timeout counts as failure.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ELVOVEXLoadingScreen : MonoBehaviour {
	
	public GameObject _prefab_soundBase;
	
	/// <summary>
	/// The game system.
	/// </summary>
	[HideInInspector]
	public ELVOVEXGameSystem gameSystem;
	
	/// <summary>
	/// The game data.
	/// </summary>
	[HideInInspector]
	public ELVOVEXGameData gameData;
	
	//sound
	SoundBase soundBase = null;

	bool isPullingComplete = false;

	void Awake() {

		GameObject soundbaseObj = Instantiate(_prefab_soundBase, Vector3.zero, Quaternion.identity);
		soundBase = soundbaseObj.GetComponent<SoundBase>();
		soundbaseObj.name = "SoundBase";

		gameData = ELVOVEXGameData.Instance;
		
		gameSystem = ELVOVEXGameSystem.Instance;

		gameSystem._frantGardenVersionUpdateManager = new FrantGardenVersionUpdateManager();

		// The installed version is read and set on the version controller before InitAndExecute
		// runs.
		gameSystem._old_Version = gameSystem._frantGardenVersionUpdateManager. GetInstalledVersion ();

		gameSystem._versionController.SetGameStateVersion (gameSystem._old_Version);
		
		gameSystem._frantGardenVersionUpdateManager.InitAndExecute ();
		
		ELVOVEXDataServerService.onCompleted += onCompleted;
		ELVOVEXDataServerService.onFialed += onFialed;
		
		SMPMFCloudService._onCloudFinishAction += PullCloudComplete;
		SMPMFCloudService._onCloudTimeOut += PullCloudTimeOut;

		if (gameData.saveLoadData.IsNewLocalData) {
			Fenvivan.AppConfiguration.ELVOVEXAppConfigurationConnection.OnConnectingComplete += OnAppConfigConnected;
		}
		else {
			gameData.saveLoadData.Load();
			gameSystem._versionController._stateVersion = STATEVERSION.VERSION_300;
			StartCoroutine("WaitingFacebookInitialize");
			StartCoroutine(WaitingTimeOut());
		}
		
		gameSystem.appConfigConnection.StartConnection();

		// Setting this flag makes ELVOVEXData instances skip filling their fields.
		ELVOVEXData._isInitialize = true;
		
		ELVOVEXMatchFruitBridge _ = ELVOVEXMatchFruitBridge.Instance;
	}
	
	/// <summary>
	/// Polls once a second. No network ends in onFialed, and an initialized Facebook SDK starts the
	/// server pull; either way the loop stops.
	/// </summary>
	IEnumerator WaitingFacebookInitialize () {
		while (true) {
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				onFialed();
				break;
			}
			if (Facebook.Unity.FB.IsInitialized) {
				ELVOVEXGameData.Instance.dataServerService.PullDataFromServer();
				break;
			}
			yield return new WaitForSeconds (1f);
		}
	}
	
	/// <summary>
	/// Stops the poll by name, which works because it was started by name, then reports failure. If
	/// the pull already finished, the guard in PullFromServerCompleted ignores this call.
	/// </summary>
	IEnumerator WaitingTimeOut() {
		yield return new WaitForSeconds (10f);
		StopCoroutine ("WaitingFacebookInitialize");
		onFialed ();
	}
	
	IEnumerator IELoading() {
		yield return new WaitForSeconds (0.2f);
		Application.LoadLevel ("main");
	}
	
	void OnDestroy () {
		// The handlers are on static events: they go with this screen, so a later pull or cloud
		// finish does not load main again.
		ELVOVEXDataServerService.onCompleted -= onCompleted;
		ELVOVEXDataServerService.onFialed -= onFialed;
		SMPMFCloudService._onCloudFinishAction -= PullCloudComplete;
		SMPMFCloudService._onCloudTimeOut -= PullCloudTimeOut;
	}

	void PullCloudTimeOut () {
		gameData.isIcloud_Time_out = true;
	}
	
	void onCompleted() {
		PullFromServerCompleted();
	}
	
	void onFialed() {
		PullFromServerCompleted();
	}

	/// <summary>
	/// onCompleted and onFialed both land here, and the timeout can call onFialed after a real
	/// result. The flag lets only the first call unsubscribe and load main.
	/// </summary>
	void PullFromServerCompleted () {
		if (isPullingComplete)
			return;
		isPullingComplete = true;
		ELVOVEXDataServerService.onCompleted -= onCompleted;
		ELVOVEXDataServerService.onFialed -= onFialed;
		Application.LoadLevel ("main");
	}

	/// <summary>
	/// Unsubscribes itself before loading, so a repeated cloud finish does not load main twice.
	/// </summary>
	void PullCloudComplete () {
		SMPMFCloudService._onCloudFinishAction -= PullCloudComplete;
		Application.LoadLevel ("main");
	}
	
	public void ClearOldData () {
		Prime31.PlayGameServices.showSnapshotList(10, "aa", true, true);
	}

	void OnAppConfigConnected (bool isSuccess) {

		Fenvivan.AppConfiguration.ELVOVEXAppConfigurationConnection.OnConnectingComplete -= OnAppConfigConnected;

		if (isSuccess) {
			gameData.matchFruitData.game_gems = gameData.appConfigurationData.defaultGem;
		} else {
			gameData.matchFruitData.game_gems = ELVOVEXGameData.DEFAULT_GEM;
		}

		// The bonus is added on top of either starting value; for example, a default of 20 and a
		// bonus of 5 give 25 gems.
		gameData.matchFruitData.game_gems += ELVOVEXBatchService.gemBonus;
		// A push offer redeemed while waiting has already written a save file; it gets these gems too.
		if (!gameData.saveLoadData.IsNewLocalData) gameData.saveLoadData.SaveLocal();

		gameData.cloudService.Initialize();
	}
}
