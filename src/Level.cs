/*
 * Level button that unlocks and numbers itself when its level has a positive score, and shows one
 * star object per saved star.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
	public int number;
	
	public Text label;

	public GameObject lockimage;
	
	void Start()
	{
		if ( ELVOVEXGameData.Instance.matchFruitData._dictionary_LevelSelect[number]["score"] > 0 ) {
			lockimage.SetActive(false);
			label.text = "" + number;
		}
		// The key pads the number to three digits, so level 7 reads Level.007.StarsCount; a
		// missing key gives 0.
		int starsCount = PlayerPrefs.GetInt(string.Format("Level.{0:000}.StarsCount", number), 0);
		if ( starsCount > 0 ) {
			for ( int i=1; i<=starsCount; i++ ) {
				transform.Find("Star"+i).gameObject.SetActive(true);
			}
		}
	}

	void Update()
	{
	}
	
	public void StartLevel()
	{
	}
}
