/*
 * Shows the saved score of the open level, e.g. OpenLevel 3 reads key Score3, and clears it on
 * disable.
 */
using UnityEngine;
using UnityEngine.UI;

public class Offlineleadboard : MonoBehaviour
{
	private Text label;

	void OnEnable()
	{
		label = transform.Find("Slot").Find("Score").GetComponent<Text>();
		label.text = ""+PlayerPrefs.GetInt("Score"+PlayerPrefs.GetInt("OpenLevel"));
	}

	void OnDisable()
	{
		label.text = string.Empty;
	}
}
