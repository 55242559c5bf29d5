using UnityEngine;

namespace Assets.Plugins.SmartLevelsMap.Scripts
{
	/// <summary>
	/// A level's place on the map; LevelsMap sets IsLocked from the player's progress.
	/// </summary>
	public class MapLevel : MonoBehaviour
	{
		public int Number;
		public bool IsLocked;
		public GameObject buttonLevel;
	}
}
