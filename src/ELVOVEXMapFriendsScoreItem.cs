/*
 * Unity component that exposes one image and three text fields, with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ELVOVEXMapFriendsScoreItem : MonoBehaviour
{
	public Image  _profileImage;
	
	public Text  _textNo;
	public Text  _textName;
	public Text  _textScore;
}
