/*
 * Persists game data as JSON in a file under the persistent data path through the binary helper,
 * and loads it back. It keeps per-level tutorial flags in PlayerPrefsX. Save writes locally first,
 * then pushes to the server only when the network is reachable and the user is logged in. After a
 * successful push it clears the pending level list.
 */
using UnityEngine;
using System;
using Newtonsoft.Json;

public class ELVOVEXSaveLoadData
{

	private string pathGameData			= Application.persistentDataPath + "/MatchFruitData";
	private const string pathPrefXTutorial = "Tutorial_Level";
	/// <summary>
	/// Each read loads and decodes the whole file.
	/// </summary>
	public bool IsNewLocalData {
		get {
			return string.IsNullOrEmpty (ELVOVEXBinaryDataHelper.LoadFromBinaryToString (pathGameData));
		}
	}


	public void Save () {
		SaveLocal ();
		PushDataToServerByFacebookID ();
	}

	public void SaveLocal () {
		var PlaygameData  = ELVOVEXGameData.Instance.matchFruitData;
		string jsonData_m = JsonConvert.SerializeObject(PlaygameData);//Use Newtonsoft.Json
		ELVOVEXBinaryDataHelper.WriteBinaryData (pathGameData, jsonData_m);
	}

	public void PushToCloud(){
	}

	public void Load () {
		var Data_m 		= ELVOVEXBinaryDataHelper.LoadFromBinaryToString (pathGameData);

		if(!string.IsNullOrEmpty(Data_m))
        {
			// Replaces the whole data object, so references to the old instance held elsewhere see
			// no loaded values.
			ELVOVEXGameData.Instance.matchFruitData 	= JsonConvert.DeserializeObject <ELVOVEXGameData.ELVOVEXMatchFruitData>(Data_m);
		}
		else {
			Debug.Log ("new local data ");
			// With no file, the existing object stays and only its gem count is reset to the
			// default.
			ELVOVEXGameData.Instance.matchFruitData.game_gems 	= ELVOVEXGameData.DEFAULT_GEM;
		}
	}
		
    public bool LoadInGameTutorialAvailableWithLevel(int level){
		// The default is true, so a level with no stored flag shows its tutorial.
		return PlayerPrefsX.GetBool (pathPrefXTutorial + level.ToString (),true);
	}

    public void SaveInGameTutorialWithLevel(int level, bool active) {
		PlayerPrefsX.SetBool (pathPrefXTutorial + level.ToString (), active);
	}

	public void PushDataToServerByFacebookID(){

		var facebookService = ELVOVEXGameSystem.Instance.facebookService;
        if (Application.internetReachability == NetworkReachability.NotReachable || !facebookService.IsUserLogin())
        {
            return;
        }

		ELVOVEXGameSystem.Instance.deserailizeDataFromServer.PushData (
			(bool results )=>
			{
				if (results)
                {
                    // Cleared only on success, so a failed push leaves the levels pending for a
                    // later save.
                    ELVOVEXGameSystem.Instance.detechLevelsNeedToPush.RemoveAll();
				}

			});	
	}

}
