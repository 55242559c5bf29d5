/// <summary>
/// The player's purse and lives as the level screen sees them, kept in ELVOVEXGameData.
/// </summary>
public class InitScript
{
	public static readonly InitScript Instance = new InitScript();

	public static int Gems
	{
		get { return ELVOVEXGameData.Instance.matchFruitData.game_gems; }
		set
		{
			// Saved as the game's other grants are, so bought gems outlast a restart.
			ELVOVEXGameData.Instance.matchFruitData.game_gems = value;
			ELVOVEXGameData.Instance.saveLoadData.Save();
		}
	}

	public int CapOfLife
	{
		get { return ELVOVEXGameData.DEFAULT_MAX_LIFE; }
	}

	public int GetLife()
	{
		return ELVOVEXGameData.Instance._life_counter;
	}

	public void CallFBLogin()
	{
		ELVOVEXGameSystem.Instance.LoginFacebook();
	}
}
