using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A boost button of the level screen: which boost it stands for and its icon.
/// </summary>
public class BoostIcon : MonoBehaviour
{
	public BoostType type;
	public Image _image_type;
}
