/*
 * Plays a collect animation when A is pressed. Each child of rootMove tweens to objectTarget while
 * shrinking, the moves start 0.04 seconds apart, and each child hides when it arrives. One second
 * after the last move starts, the target jumps to a random x, and every child returns to its saved
 * position at full scale and active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Fenvivan.MatchFruit;

public class NewBehaviourScript1 : MonoBehaviour
{
	public LeanTweenType leanTweenType;
	public float time;
	public GameObject rootMove;
	private List<GameObject> objectNeedMove;
	public GameObject objectTarget;
	private Vector3[] startPosition;
	// Use this for initialization
	void Start ()
	{
		objectNeedMove = new List<GameObject> ();
		foreach (Transform child in rootMove.transform) {
			objectNeedMove.Add (child.gameObject);
		}

		startPosition = new Vector3[objectNeedMove.Count];
		// Positions are saved in Start with the same indexes as objectNeedMove, which
		// ResetPosition relies on.
		for (int i = 0; i < objectNeedMove.Count; i++) {			//Save Start position
			startPosition [i] = objectNeedMove [i].transform.position;
		}

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.A)) {

			StartCoroutine (IEMove ());
		}
	}

	IEnumerator  IEMove ()
	{
		for (int i = 0; i < objectNeedMove.Count; i++) {
			Move (objectNeedMove [i], objectTarget.transform.position);
			// With five children, the last move starts 0.16 seconds after the first.
			yield return new WaitForSeconds (0.04f);
		}

		yield return new WaitForSeconds (1f);
		ResetPosition ();
	}

	private void Move (GameObject obj, Vector3 position)
	{
		Scale (obj);
		LeanTween.move (obj, position, time).setEase (leanTweenType).setOnComplete (() => {
			obj.SetActive (false);
		});
	}

	private void Scale (GameObject obj)
	{
		LeanTween.scale (obj, new Vector3 (0.1f, 0.1f, 1), time).setEase (LeanTweenType.easeInQuad);
	}

	void ResetPosition ()
	{
		// Integer Random.Range excludes its upper bound, so x is one of -2 to 2.
		objectTarget.transform.position = new Vector3 (UnityEngine.Random.Range (-2, 3), 11, 1);
		for (int i = 0; i < objectNeedMove.Count; i++) {
			objectNeedMove [i].transform.position = startPosition [i];
			objectNeedMove [i].transform.localScale = Vector3.one;
			objectNeedMove [i].SetActive (true);
		}
	}
}
