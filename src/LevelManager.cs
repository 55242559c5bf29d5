using System.Linq;
using UnityEngine;

/// <summary>
/// The level screen's state: goal, limit, score and the flags the menus and board effects read.
/// THIS and Instance name the same manager, the one of the level that is open.
/// </summary>
public class LevelManager : MonoBehaviour
{
	public static LevelManager THIS;
	public static LevelManager Instance;
	public static int Score;
	/// <summary>
	/// True while a dialog slides over the level; the back key is then the dialog's.
	/// </summary>
	public static bool _isBack;

	public GameState gameStatus;
	public Target target;
	public LIMIT limitType;
	public int Limit;
	public int currentLevel = 1;
	public int star1;
	public int TargetBlocks;
	/// <summary>
	/// Pieces still to collect, indexed by the piece's ELVOVEXItemProperty.key.
	/// </summary>
	public int[] ingrCountTarget = new int[0];
	public int FailedCost;
	public bool enableInApps = true;
	public Square[] squaresArray = new Square[0];

	public bool _isDialogShow;
	public bool _isPause;
	public bool _isNext;
	public bool _isLoseGame;
	public bool _isFirstMove;
	public bool _isHaveblockitem;
	public bool _isItemMoveFirstTime;
	public bool isCheckingMatch;

	void Awake()
	{
		THIS = this;
		Instance = this;
	}

	public bool IsHaveIngrCountTarget()
	{
		return ingrCountTarget.Any(e => e > 0);
	}

	/// <summary>
	/// A collected piece that reached its goal lowers its own count. With isCheckWinlose the level
	/// is won once every count is done, and the blocks too on levels that have block items.
	/// </summary>
	public void IngredientCountTarget(ELVOVEXItemProperty item, bool isCheckWinlose)
	{
		if (item.key >= 0 && item.key < ingrCountTarget.Length && ingrCountTarget[item.key] > 0)
		{
			ingrCountTarget[item.key]--;
		}
		if (isCheckWinlose && !IsHaveIngrCountTarget() && (!_isHaveblockitem || TargetBlocks <= 0))
		{
			gameStatus = GameState.Win;
		}
	}
}
