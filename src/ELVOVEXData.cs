using UnityEngine;

public class ELVOVEXData : MonoBehaviour {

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

	public static bool _isInitialize = false;

	void Awake () {
		// Only the first instance fills these fields. The loading screen also sets this flag, so
		// later instances leave them null.
		if (!_isInitialize) {
			_isInitialize = true;
			gameSystem = ELVOVEXGameSystem.Instance;
			gameData = ELVOVEXGameData.Instance;	
		}
	} 
}
