/*
 * Reads and writes per-boost counts in the shared game data dictionary keyed by BoostType, and
 * persists all game data on every change.
 */
using UnityEngine;
using System.Collections.Generic;

public class ELVOVEXSaveLoadBoostElement {

	public void SaveBoost (BoostType boostType, int count){

		// Removing and then adding overwrites the count; Add alone would throw on an existing key.
		if (ELVOVEXGameData.Instance.matchFruitData._dictionary_Boosts.ContainsKey (boostType)) {
			ELVOVEXGameData.Instance.matchFruitData._dictionary_Boosts.Remove (boostType);
			ELVOVEXGameData.Instance.matchFruitData._dictionary_Boosts.Add (boostType, count);
		} else {
			ELVOVEXGameData.Instance.matchFruitData._dictionary_Boosts.Add(boostType, count);
		}	
		// Each call triggers a full save, including a possible server push.
		ELVOVEXGameData.Instance.saveLoadData.Save ();
	}

	public int GetBoostcount(BoostType boostType)
	{
		if (ELVOVEXGameData.Instance.matchFruitData._dictionary_Boosts.ContainsKey (boostType)) {
			return ELVOVEXGameData.Instance.matchFruitData._dictionary_Boosts [boostType];
		}
		// A boost never stored counts as zero.
		return 0;
	}
}
