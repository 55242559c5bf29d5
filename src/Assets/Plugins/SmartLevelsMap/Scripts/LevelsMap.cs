using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Plugins.SmartLevelsMap.Scripts
{
	/// <summary>
	/// The map of levels: the MapLevel objects below it, in level order. Level 1 is always open;
	/// any other level opens once the level before it has a score.
	/// </summary>
	public class LevelsMap : MonoBehaviour
	{
		public static LevelsMap Instance;

		/// <summary>
		/// Set when the player changed during play, so the map moves the character on return.
		/// </summary>
		public bool IsForceMoveCharacter;

		List<MapLevel> _mapLevels;

		void Awake()
		{
			Instance = this;
		}

		public List<MapLevel> GetMapLevels()
		{
			if (_mapLevels == null)
			{
				_mapLevels = gameObject.GetComponentsInChildren<MapLevel>(true).OrderBy(l => l.Number).ToList();
				UpdateLocks();
			}
			return _mapLevels;
		}

		public MapLevel GetLevel(int number)
		{
			return GetMapLevels().FirstOrDefault(l => l.Number == number);
		}

		/// <summary>
		/// Another player's progress was loaded: the locks are read again from it.
		/// </summary>
		public void ClearOldUserMap()
		{
			_mapLevels = null;
			GetMapLevels();
		}

		void UpdateLocks()
		{
			Dictionary<int, Dictionary<string, int>> levels = ELVOVEXGameData.Instance.matchFruitData._dictionary_LevelSelect;
			foreach (MapLevel level in _mapLevels)
			{
				level.IsLocked = level.Number > 1 && levels.GetValue(level.Number - 1).GetValue("score") <= 0;
			}
		}
	}
}
