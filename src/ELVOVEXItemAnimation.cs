/*
 * Plays a ripple of LeanTween animations on the board squares around a root square. Each square is
 * looked up by row and column in LevelManager.Instance.squaresArray. GetItemsAffect gathers the
 * eight squares at a given ring distance. PositionTarget and PositionBlockTarget turn each
 * square's direction from the root into a small push away from it, and ScaleTarget turns it into a
 * scale increase. The single-argument AffectAnimation scales rings one and two, pushes ring one,
 * then schedules AffectAnimationBack(list) to put everything back. The two-argument
 * AffectAnimation and AffectAnimationBack form a push-and-return pair that skips the swapped
 * item's square.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
public class ELVOVEXItemAnimation : MonoBehaviour {
	public ELVOVEXItemAnimation()
	{
	}
	/// <summary>
	/// Pushes the ring-one neighbours of square_ outward over 0.1 s, leaving out the square holding
	/// switchItem. It does nothing if either argument is null. It schedules no return; that is done
	/// by AffectAnimationBack(square_, switchItem).
	/// </summary>
	public void AffectAnimation(Square square_, Item switchItem)
	{
		if(square_ ==null || switchItem ==null)
		{
			return;
		}


		List<Square> listItem = GetItemsAffect (square_, 1).Where(e => e!=null && e!=switchItem.square).ToList();

		foreach (var square in listItem) {
			if(square !=null)
			{
				if(square.item !=null)
				{

					Vector3 pointAffect = PositionTarget(square_, square);
					LeanTween.move(square.item.gameObject,pointAffect,0.1f).setEase(LeanTweenType.linear);
					// A block is pushed only when the square has exactly one block. With zero or
					// several blocks, the blocks stay put while the item moves.
					if(square.block.Count ==1)
					{
						Vector3 pointAffectBlock = PositionBlockTarget(square_, square);
						LeanTween.move(square.block[0].gameObject,pointAffectBlock,0.1f).setEase(LeanTweenType.linear);

					}

				}
				else 
				{
					// A square with no item still pushes its block, if it has exactly one.
					if(square.block.Count ==1)
					{
						Vector3 pointAffectBlock = PositionBlockTarget(square_, square);
						LeanTween.move(square.block[0].gameObject,pointAffectBlock,0.1f).setEase(LeanTweenType.linear);
						
					}
				}

			}
		}
	}

	/// <summary>
	/// Tweens each item's scale to ScaleTarget over 0.3 s with easeOutBack, and skips squares
	/// without an item. The target is built from the item's current localScale, so a second call
	/// before the scale is reset grows the item from its already enlarged size.
	/// </summary>
	public void ScaleAnimationAffect(Square square_, List<Square> listItem)
	{
		foreach (var square in listItem) {
			if(square!=null && square.item !=null)
			{
				Vector3 pointAffect = ScaleTarget(square_, square);
				
				LeanTween.scale(square.item.gameObject,pointAffect,0.3f).setEase(LeanTweenType.easeOutBack).setOnComplete(()=>{});
			}
		}
	}

	public void AffectAnimation(Square square_)
	{
		// Collects both rings so the delayed return restores every scaled square. Ring two is only
		// scaled, never pushed.
		List<Square> list_added_more = new List<Square> ();

		if(square_ ==null)
		{
			return;
		}

		List<Square> listItem = GetItemsAffect (square_, 1).Where(e => e!=null).ToList();
		List<Square> listItem2 = GetItemsAffect (square_, 2).Where(e => e!=null).ToList();

		list_added_more.AddRange (listItem);
		list_added_more.AddRange (listItem2);

		ScaleAnimationAffect (square_, list_added_more);

		foreach (var square in listItem) {
			if(square!=null)
			{
				if(square.item !=null)
				{
					
					Vector3 pointAffect = PositionTarget(square_, square);
					LeanTween.move(square.item.gameObject,pointAffect,0.3f).setEase(LeanTweenType.linear);
					if(square.block.Count ==1)
					{
						Vector3 pointAffectBlock = PositionBlockTarget(square_, square);
						LeanTween.move(square.block[0].gameObject,pointAffectBlock,0.3f).setEase(LeanTweenType.linear);
						
					}
					
				}
				else 
				{
					if(square.block.Count ==1)
					{
						Vector3 pointAffectBlock = PositionBlockTarget(square_, square);
						LeanTween.move(square.block[0].gameObject,pointAffectBlock,0.3f).setEase(LeanTweenType.linear);
						
					}
				}
				
			}
		}

		// The return starts after 0.05 s per ring-one square. For example, 8 neighbours give 0.4
		// s, after the 0.3 s push ends. A corner square with 3 neighbours waits only 0.15 s, so
		// its return starts while the push is still running.
		ELVOVEXGameSystem.Instance.WaittingForAction(0.05f* listItem.Count ,()=>{AffectAnimationBack(list_added_more);});
	}
	/// <summary>
	/// Moves the same ring-one set as AffectAnimation(square_, switchItem) back onto each square's
	/// own position over 0.15 s. It again skips the switched item's square.
	/// </summary>
	public void AffectAnimationBack(Square square_, Item switchItem)
	{
		if(square_ ==null || switchItem ==null)
		{
			return;
		}
		
		
		List<Square> listItem = GetItemsAffect (square_, 1).Where(e => e!=null && e!=switchItem.square).ToList();
		
		foreach (var square in listItem) {
			if(square !=null)
			{
				if(square.item !=null)
				{
					
					Vector3 pointAffect = square.transform.position;
					LeanTween.move(square.item.gameObject,pointAffect,0.15f).setEase(LeanTweenType.easeOutSine);
					if(square.block.Count ==1)
					{
						Vector3 pointAffectBlock = square.transform.position;
						LeanTween.move(square.block[0].gameObject,pointAffectBlock,0.15f).setEase(LeanTweenType.easeOutSine);
						
					}
					
				}
				else 
				{
					if(square.block.Count ==1)
					{
						Vector3 pointAffectBlock = square.transform.position;
						LeanTween.move(square.block[0].gameObject,pointAffectBlock,0.15f).setEase(LeanTweenType.easeOutSine);
						
					}
				}
				
			}
		}
	}

	/// <summary>
	/// Returns every listed item and single block to its square's position over 0.25 s. Each item's
	/// scale is tweened to a fixed (0.6, 0.6, 1), not to the scale it had before. A null list does
	/// nothing.
	/// </summary>
	public void AffectAnimationBack( List<Square> list_square)
	{
		if (list_square == null)
		{
			return;
		}
		
		foreach (var square in list_square) {
			if(square !=null)
			{
				if(square.item !=null)
				{
					
					Vector3 pointAffect = square.transform.position;

					LeanTween.scale(square.item.gameObject,new Vector3(0.6f,0.6f,1f),0.25f).setEase(LeanTweenType.linear);
					LeanTween.move(square.item.gameObject,pointAffect,0.25f).setEase(LeanTweenType.easeOutSine);
					if(square.block.Count ==1)
					{
						LeanTween.move(square.block[0].gameObject, square.transform.position,0.25f).setEase(LeanTweenType.easeOutSine);
						
					}
					
				}
				else 
				{
					if(square.block.Count ==1)
					{

						LeanTween.move(square.block[0].gameObject, square.transform.position,0.25f).setEase(LeanTweenType.easeOutSine);
						
					}
				}
				
			}
		}
	}
	/// <summary>
	/// Returns the item's current position plus an offset pointing from square_root toward
	/// square_Affect. A smaller row adds positive y, and a smaller column adds negative x.
	/// Diagonals move 0.05 on both axes; up, down and right move 0.09; left moves 0.05. For
	/// example, a neighbour one row lower in index, same column, gets (0, 0.09, 0). If row and
	/// column both match the root, the position comes back unchanged.
	/// </summary>
	Vector3 PositionTarget(Square square_root, Square square_Affect)
	{
		// Reads square_Affect.item, so callers only pass squares that hold an item.
		Vector3 pointAffect = square_Affect.item.transform.position;
		if(square_Affect.row < square_root.row && square_Affect.col < square_root.col)
		{
			pointAffect += new Vector3(-0.05f,0.05f,0f);
		}
		else if(square_Affect.row < square_root.row && square_Affect.col == square_root.col)
		{
			pointAffect += new Vector3(0f,0.09f,0f);
		}
		else if(square_Affect.row < square_root.row && square_Affect.col > square_root.col)
		{
			pointAffect += new Vector3(0.05f,0.05f,0f);
		}
		else if(square_Affect.row == square_root.row && square_Affect.col < square_root.col)
		{
			pointAffect += new Vector3(-0.05f,0f,0f);
		}
		else if(square_Affect.row == square_root.row && square_Affect.col > square_root.col)
		{
			pointAffect += new Vector3(0.09f,0f,0f);
		}
		else if(square_Affect.row > square_root.row && square_Affect.col < square_root.col)
		{
			pointAffect += new Vector3(-0.05f,-0.05f,0f);
		}
		else if(square_Affect.row > square_root.row && square_Affect.col == square_root.col)
		{
			pointAffect += new Vector3(0f,-0.09f,0f);
		}
		else if(square_Affect.row > square_root.row && square_Affect.col > square_root.col)
		{
			pointAffect += new Vector3(0.05f,-0.05f,0f);
		}
		
		return pointAffect;
	}
	
	/// <summary>
	/// Uses the same offsets as PositionTarget but starts from the square's own transform position,
	/// so it also works for squares without an item.
	/// </summary>
	Vector3 PositionBlockTarget(Square square_root, Square square_Affect)
	{
		Vector3 pointAffectBlock = square_Affect.transform.position;

		if(square_Affect.row < square_root.row && square_Affect.col < square_root.col)
		{
			pointAffectBlock += new Vector3(-0.05f,0.05f,0f);
		}
		else if(square_Affect.row < square_root.row && square_Affect.col == square_root.col)
		{
			pointAffectBlock += new Vector3(0f,0.09f,0f);
		}
		else if(square_Affect.row < square_root.row && square_Affect.col > square_root.col)
		{
			pointAffectBlock += new Vector3(0.05f,0.05f,0f);
		}
		else if(square_Affect.row == square_root.row && square_Affect.col < square_root.col)
		{
			pointAffectBlock += new Vector3(-0.05f,0f,0f);
		}
		else if(square_Affect.row == square_root.row && square_Affect.col > square_root.col)
		{
			pointAffectBlock += new Vector3(0.09f,0f,0f);
		}
		else if(square_Affect.row > square_root.row && square_Affect.col < square_root.col)
		{
			pointAffectBlock += new Vector3(-0.05f,-0.05f,0f);
		}
		else if(square_Affect.row > square_root.row && square_Affect.col == square_root.col)
		{
			pointAffectBlock += new Vector3(0f,-0.09f,0f);
		}
		else if(square_Affect.row > square_root.row && square_Affect.col > square_root.col)
		{
			pointAffectBlock += new Vector3(0.05f,-0.05f,0f);
		}
		
		return pointAffectBlock;
	}

	/// <summary>
	/// Adds an increase to the item's current localScale, leaving z unchanged. The amount depends
	/// only on distance: 0.01 when row and column both differ by exactly 3, 0.08 when both differ
	/// by exactly 2, and 0.3 otherwise. For example, with the root at (4,4), square (2,2) gets
	/// +0.08, while (2,4) gets +0.3 because its column difference is 0. The root's own position
	/// keeps its scale.
	/// </summary>
	Vector3 ScaleTarget(Square square_root, Square square_Affect)
	{

		Vector3 scaleAffect = square_Affect.item.transform.localScale;

		Vector3 scalePlus0 = new Vector3 (0.3f, 0.3f, 0f);
		Vector3 scalePlus1 = new Vector3(0.08f,0.08f,0f);
		Vector3 scalePlus2 = new Vector3(0.01f,0.01f,0f);
		if(square_Affect.row < square_root.row && square_Affect.col < square_root.col)
		{

			if(Mathf.Abs(square_root.row - square_Affect.row)==3 && Mathf.Abs(square_root.col - square_Affect.col)==3)
			{
				scaleAffect +=scalePlus2;
			}
			else if(Mathf.Abs(square_root.row - square_Affect.row) ==2 && Mathf.Abs(square_root.col - square_Affect.col)==2)
			{
				scaleAffect +=scalePlus1;
			}
			else
			{
				scaleAffect +=scalePlus0;
			}
		}
		else if(square_Affect.row < square_root.row && square_Affect.col == square_root.col)
		{
			if(Mathf.Abs(square_root.row - square_Affect.row)==3 && Mathf.Abs(square_root.col - square_Affect.col)==3)
			{
				scaleAffect += scalePlus2;
			}
			else if(Mathf.Abs(square_root.row - square_Affect.row) ==2 && Mathf.Abs(square_root.col - square_Affect.col)==2)
			{
				scaleAffect += scalePlus1;
			}
			else
			{
				scaleAffect += scalePlus0;
			}
		}
		else if(square_Affect.row < square_root.row && square_Affect.col > square_root.col)
		{
			if(Mathf.Abs(square_root.row - square_Affect.row)==3 && Mathf.Abs(square_root.col - square_Affect.col)==3)
			{
				scaleAffect +=scalePlus2;
			}
			else if(Mathf.Abs(square_root.row - square_Affect.row) ==2 && Mathf.Abs(square_root.col - square_Affect.col)==2)
			{
				scaleAffect += scalePlus1;
			}
			else
			{
				scaleAffect +=scalePlus0;
			}
		}
		else if(square_Affect.row == square_root.row && square_Affect.col < square_root.col)
		{
			if(Mathf.Abs(square_root.row - square_Affect.row)==3 && Mathf.Abs(square_root.col - square_Affect.col)==3)
			{
				scaleAffect += scalePlus2;
			}
			else if(Mathf.Abs(square_root.row - square_Affect.row) ==2 && Mathf.Abs(square_root.col - square_Affect.col)==2)
			{
				scaleAffect +=scalePlus1;
			}
			else
			{
				scaleAffect +=scalePlus0;
			}
		}
		else if(square_Affect.row == square_root.row && square_Affect.col > square_root.col)
		{
			if(Mathf.Abs(square_root.row - square_Affect.row)==3 && Mathf.Abs(square_root.col - square_Affect.col)==3)
			{
				scaleAffect += scalePlus2;
			}
			else if(Mathf.Abs(square_root.row - square_Affect.row) ==2 && Mathf.Abs(square_root.col - square_Affect.col)==2)
			{
				scaleAffect += scalePlus1;
			}
			else
			{
				scaleAffect += scalePlus0;
			}
		}
		else if(square_Affect.row > square_root.row && square_Affect.col < square_root.col)
		{
			if(Mathf.Abs(square_root.row - square_Affect.row)==3 && Mathf.Abs(square_root.col - square_Affect.col)==3)
			{
				scaleAffect +=scalePlus2;
			}
			else if(Mathf.Abs(square_root.row - square_Affect.row) ==2 && Mathf.Abs(square_root.col - square_Affect.col)==2)
			{
				scaleAffect +=scalePlus1;
			}
			else
			{
				scaleAffect +=scalePlus0;
			}
		}
		else if(square_Affect.row > square_root.row && square_Affect.col == square_root.col)
		{
			if(Mathf.Abs(square_root.row - square_Affect.row)==3 && Mathf.Abs(square_root.col - square_Affect.col)==3)
			{
				scaleAffect += scalePlus2;
			}
			else if(Mathf.Abs(square_root.row - square_Affect.row) ==2 && Mathf.Abs(square_root.col - square_Affect.col)==2)
			{
				scaleAffect +=scalePlus1;
			}
			else
			{
				scaleAffect +=scalePlus0;
			}
		}
		else if(square_Affect.row > square_root.row && square_Affect.col > square_root.col)
		{
			if(Mathf.Abs(square_root.row - square_Affect.row)==3 && Mathf.Abs(square_root.col - square_Affect.col)==3)
			{
				scaleAffect += scalePlus2;
			}
			else if(Mathf.Abs(square_root.row - square_Affect.row) ==2 && Mathf.Abs(square_root.col - square_Affect.col)==2)
			{
				scaleAffect +=scalePlus1;
			}
			else
			{
				scaleAffect +=scalePlus0;
			}
		}
		
		return scaleAffect;
	}
	/// <summary>
	/// Asks for the four corners and four edge midpoints of the ring at distance rowPlus, not the
	/// squares between them. For example, rowPlus 2 around (4,4) asks for (2,2), (2,4), (2,6),
	/// (4,2), (4,6), (6,2), (6,4) and (6,6). Callers filter nulls from the result again.
	/// </summary>
	List<Square> GetItemsAffect(Square square_, int rowPlus)
	{
		List<Square> lstItem = new List<Square> ();
		
		lstItem.AddCheckNull (GetSquare (square_.row-rowPlus, square_.col-rowPlus));		
		lstItem.AddCheckNull(GetSquare (square_.row-rowPlus, square_.col));
		lstItem.AddCheckNull(GetSquare (square_.row-rowPlus, square_.col+rowPlus));
		
		lstItem.AddCheckNull(GetSquare (square_.row, square_.col-rowPlus));
		
		lstItem.AddCheckNull(GetSquare (square_.row, square_.col+rowPlus));
		
		lstItem.AddCheckNull(GetSquare (square_.row+rowPlus, square_.col-rowPlus));
		lstItem.AddCheckNull(GetSquare (square_.row+rowPlus, square_.col));
		lstItem.AddCheckNull(GetSquare (square_.row+rowPlus, square_.col+rowPlus));
		
		return lstItem;
	}
	/// <summary>
	/// Scans the whole squaresArray and returns the first match, or null for coordinates with no
	/// square. Each GetItemsAffect call makes eight such scans.
	/// </summary>
	Square GetSquare(int row, int column)
	{
		return LevelManager.Instance.squaresArray.Where (e => e.row == row && e.col == column).FirstOrDefault ();
	}
}
