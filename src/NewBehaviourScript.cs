/*
 * Lays out child RectTransforms in a vertical column, in edit mode as well, keeping each child's
 * x.
 */
using UnityEngine;
using Fenvivan.MatchFruit;

[ExecuteInEditMode]
public class NewBehaviourScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		PrepareMap ();
	}

	private void PrepareMap ()
	{
		float positionY = -2687;
		foreach (Transform child in transform) {
			float positionX = child.GetComponent<RectTransform> ().anchoredPosition.x;
			child.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (positionX,  positionY);
			// With a step of 1024, the third child lands at y = -639.
			positionY += 1024;
		}
	}
	
}
