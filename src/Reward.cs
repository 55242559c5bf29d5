/*
 * Sets the icon's sprite to the entry at an index in sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class Reward : MonoBehaviour {
	public Sprite[] sprites;
	public Image icon;
	void Start () {
	
	}

	public void SetIconSprite( int i )
	{
		icon.sprite = sprites [ i ];
	}
}
