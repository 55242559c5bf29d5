/*
 * Declares a serializable horizontal/vertical sprite pair, a block/obstacle type pair, and a
 * component that forwards the destroying-finished signal to its Item.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class StripedItem
{
	public Sprite horizontal;
	public Sprite vertical;
}
public class ItemAnimEvents : MonoBehaviour
{
	public Item item;
	
	public void SetAnimationDestroyingFinished()
	{
		if (item == null)
		{
			return;
		}
		item.SetAnimationDestroyingFinished();
	}
	
	/// <summary>
	/// Also forwards on destruction, so the Item is told even if the animation event never fired.
	/// </summary>
	void OnDestroy()
	{
		SetAnimationDestroyingFinished();
	}
}
public class SquareBlocks
{
	public SquareTypes block;
	public SquareTypes obstacle;
}
