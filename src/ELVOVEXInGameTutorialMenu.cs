/*
 * Holds the tutorial image and its three text labels for the in-game tutorial.
 */
using UnityEngine;
using UnityEngine.UI;
public class ELVOVEXInGameTutorialMenu : MonoBehaviour {

	public Image _imgTutorial;

	public Text _txtTutorial;
	
	public Text _txtTips;
	
	public Text _txtLetsGo;
	
	

}
