using UnityEngine;

/// <summary>
/// A piece on the board. It stays on its square until its destroying animation reports the end.
/// </summary>
public class Item : MonoBehaviour
{
	public Square square;

	/// <summary>
	/// The piece leaves its square and is removed.
	/// </summary>
	public void SetAnimationDestroyingFinished()
	{
		if (square != null && square.item == this)
		{
			square.item = null;
		}
		Destroy(gameObject);
	}
}
