/*
 * On enable, picks sprite 0 for move-limited levels and sprite 1 otherwise, and does nothing while
 * no LevelManager exists.
 */
using UnityEngine;

public class MovesLabel : MonoBehaviour
{
	public Sprite[] sprites;

	private void OnEnable ()
	{
		if ( null != LevelManager.THIS ) {
			if ( LIMIT.MOVES == LevelManager.THIS.limitType ) {
				GetComponent<UnityEngine.UI.Image>().sprite = sprites[0];
			} else {
				GetComponent<UnityEngine.UI.Image>().sprite = sprites[1];
			}
		}
	}

	void Update ()
	{
	}
}
