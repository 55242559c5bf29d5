/*
 * Declares the map's per-level contract for loading, saving and clearing star progress, plus the
 * StarsType and TranslationType option enums.
 */
namespace Assets.Plugins.SmartLevelsMap.Scripts
{
	public interface IMapProgressManager
	{
		int LoadLevelStarsCount(int level);
		void SaveLevelStarsCount(int level, int starsCount, int bestScore);
		void ClearLevelProgress(int level);
	}

	public enum StarsType
	{
		Separated,
		Solid
	}

	public enum TranslationType
	{
		Teleportation,
		Walk
	}
}
