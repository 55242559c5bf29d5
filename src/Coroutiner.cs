/*
 * Runs a coroutine from code that has no MonoBehaviour. It builds a new GameObject carrying a
 * CoroutinerInstance, which survives scene loads and destroys its own object once the wrapped
 * enumerator finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Coroutiner {

	public static Coroutine StartCoroutine(IEnumerator iterationResult){
		var coroutinerObject = new GameObject ("Coroutiner");

		var instance = coroutinerObject.AddComponent (typeof(CoroutinerInstance)) as CoroutinerInstance;
		return instance.ProcessWork(iterationResult);
	}

}

public class CoroutinerInstance:MonoBehaviour
{
	private void Awake(){
		DontDestroyOnLoad (this);
	}

	public Coroutine ProcessWork(IEnumerator iterationResult){
		return StartCoroutine (DestroyWhenComplete(iterationResult));
	}

	public IEnumerator DestroyWhenComplete(IEnumerator iterationResult){
		// Yielding on the nested coroutine holds back Destroy until the work ends, because
		// destroying the object would stop the work.
		yield return StartCoroutine(iterationResult);
		Destroy (gameObject);
	}
}
