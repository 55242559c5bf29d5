/*
 * Attaches its canvas to the main camera, keeps itself across scene loads, and starts hidden.
 */
using UnityEngine;
using Fenvivan.MatchFruit;

public class ELVOVEXWaitingScreen : MonoBehaviour
{
	void Awake ()
	{

		GetComponent<Canvas> ().worldCamera = Camera.main;

		DontDestroyOnLoad (this);

		gameObject.SetActive (false);
	}

	void OnDisable ()
	{

	}
}
