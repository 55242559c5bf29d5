/*
 * Settles differences between the local match-fruit save and a cloud copy. FindConflict ranks the
 * two by play count and then by gems consumed. ResolveByTakingCloudData copies the cloud fields
 * into the local data, adds a batch gem bonus and saves. ResolveByTakingLocalData pushes the local
 * save up to the cloud.
 */
using Fenvivan.Cloud;
using System.Collections.Generic;
using UnityEngine;
using Fenvivan.MatchFruit;

/// <summary>
/// SMPMF cloud resolve strategy.
/// </summary>
public class SMPMFCloudResolveStrategy : SMPIConflictResolverStrategy
{
	public ELVOVEXCloudConstant.CloudConflictResult FindConflict (object cloudData)
	{
		// A missing cloud copy counts as local data winning.
		if (cloudData == null) {
			return ELVOVEXCloudConstant.CloudConflictResult.LOCAL_DATA_BIGGER;
		}

		ELVOVEXGameData.ELVOVEXMatchFruitData localData = ELVOVEXGameData.Instance.matchFruitData;
		ELVOVEXGameData.ELVOVEXMatchFruitData cloudDataCast = (ELVOVEXGameData.ELVOVEXMatchFruitData)cloudData;

		// Example: local 10 plays and 60 gems used against cloud 8 plays and 50 gems gives local
		// bigger; local 10 and 50 against cloud 8 and 60 is a conflict.
		if (localData.game_play_counter > cloudDataCast.game_play_counter) {

			if (localData.comsume_gems >= cloudDataCast.comsume_gems) {
				return ELVOVEXCloudConstant.CloudConflictResult.LOCAL_DATA_BIGGER;
			} else {
				return ELVOVEXCloudConstant.CloudConflictResult.CONFLICT_LOCAL_CLOUD;
			}
		} else if (localData.game_play_counter < cloudDataCast.game_play_counter) {
			if (cloudDataCast.comsume_gems >= localData.comsume_gems) {
				return ELVOVEXCloudConstant.CloudConflictResult.CLOUD_DATA_BIGGER;
			} else {
				return ELVOVEXCloudConstant.CloudConflictResult.CONFLICT_LOCAL_CLOUD;
			}
		} else {
			// With equal play counts, a tie in gems consumed favours local.
			if (localData.comsume_gems >= cloudDataCast.comsume_gems) {
				return ELVOVEXCloudConstant.CloudConflictResult.LOCAL_DATA_BIGGER;
			} else {
				return ELVOVEXCloudConstant.CloudConflictResult.CLOUD_DATA_BIGGER;
			}
		}
	}

	public void ResolveByTakingCloudData (object cloudData)
	{
		Debug.Log ("Taking Cloud Data");
		ELVOVEXGameData currentData = ELVOVEXGameData.Instance;
		ELVOVEXGameData.ELVOVEXMatchFruitData cloudDataCast = (ELVOVEXGameData.ELVOVEXMatchFruitData)cloudData;

		currentData.matchFruitData.comsume_gems = cloudDataCast.comsume_gems;
		currentData.matchFruitData.game_gems = cloudDataCast.game_gems;
		currentData.matchFruitData.game_play_counter = cloudDataCast.game_play_counter;
		currentData.matchFruitData._dictionary_Boosts = cloudDataCast._dictionary_Boosts;
		currentData.matchFruitData._dictionary_LevelSelect = cloudDataCast._dictionary_LevelSelect;


		// Null cloud dictionaries are replaced with empty ones.
		if (currentData.matchFruitData._dictionary_Boosts == null) {
			currentData.matchFruitData._dictionary_Boosts = new Dictionary<BoostType, int> ();
		}

		if (currentData.matchFruitData._dictionary_LevelSelect == null) {
			currentData.matchFruitData._dictionary_LevelSelect = new Dictionary<int, Dictionary<string, int>> ();
		}

		// The bonus is added after game_gems was overwritten, so it lands on top of the cloud
		// value.
		currentData.matchFruitData.game_gems += ELVOVEXBatchService.gemBonus;
		currentData.saveLoadData.Save ();
	}

	public void ResolveByTakingLocalData ()
	{
		Debug.Log ("Taking Local Data");
		ELVOVEXGameData.Instance.saveLoadData.PushToCloud ();
	}
}
