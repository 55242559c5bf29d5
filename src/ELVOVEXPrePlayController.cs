/*
 * Picks the small or large goal border for the pre-play dialog when it is enabled. BLOCKS and
 * SCORE levels, and levels with at most one ingredient goal, get the small one; three or more
 * ingredient goals get the large one.
 */
using UnityEngine;
using System.Linq;

public class ELVOVEXPrePlayController : MonoBehaviour
{
	[SerializeField]
	private PrePlay _prePlay_component;
	[SerializeField]
	private UnityEngine.UI.Image _borader;
	[SerializeField]
	private UnityEngine.UI.Text _discription;
	[SerializeField]
	private Sprite[] _sprite_borader;
	[SerializeField]
	private Vector2 _discription_original_positon;

	private void OnEnable()
	{
		if (LevelManager.THIS.target == Target.BLOCKS || LevelManager.THIS.target == Target.SCORE)
		{
			ShowMiniBorader();
		}
		else {
			int ingredientTargets = LevelManager.THIS.ingrCountTarget.Where(e => e > 0).ToArray().Length;
			if (ingredientTargets > 2)
			{
				ShowBigBorader();
			}
			else if (ingredientTargets > 1)
			{
				// With exactly two ingredient goals, any block goal needs the large border. For
				// example, ingredient targets 5, 3, 0 with TargetBlocks 4 choose it.
				if (LevelManager.THIS.TargetBlocks > 0)
				{
					ShowBigBorader();
				}
				else
				{
					ShowMiniBorader();
				}
			}
			else {
				ShowMiniBorader();
			}
		}
	}

	void ShowMiniBorader()
	{
		_borader.GetComponent<RectTransform>().anchoredPosition = Vector2.right * -30;
		_discription.GetComponent<RectTransform>().anchoredPosition = new Vector2(30,-115);
		_borader.sprite = _sprite_borader[1];
	}

	void ShowBigBorader()
	{
		_borader.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		_discription.GetComponent<RectTransform>().anchoredPosition = _discription_original_positon;
		_borader.sprite = _sprite_borader[0];
	}
}
