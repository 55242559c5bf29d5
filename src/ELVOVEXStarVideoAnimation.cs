/*
 * Animates two UI Image stars with endless coroutines that are started in OnEnable and stopped in
 * OnDisable. Each frame, each star turns, fades and resizes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ELVOVEXStarVideoAnimation : MonoBehaviour {
	[SerializeField]
	private Transform[] _star;
	public ELVOVEXStarVideoAnimation()
	{
	}
	
	/// <summary>
	/// Same pulse as ELVOVEXStarItemAnimation, but for UI Images instead of SpriteRenderers.
	/// </summary>
	void OnEnable()
	{
		StartRotate ();
		
	}
	void OnDisable()
	{
		StopRotate ();
	}
	
	/// <summary>
	/// The second star starts at 0.85 scale and half alpha, so its first fade reaches 0.2 after
	/// about 0.3 s. The first star keeps its Image's current alpha, so the two pulses stay out of
	/// step. That alpha is not reset on re-enable.
	/// </summary>
	void StartRotate()
	{
		_star [0].localScale = new Vector3 (1f, 1f, 1f);
		_star [1].localScale = new Vector3 (0.85f, 0.85f, 1f);
		Color col = _star [1].GetComponent<Image> ().color;
		col.a = 0.5f;
		_star [1].GetComponent<Image> ().color = col; 
		
		StartCoroutine(Rotating(_star[0], 10f));
		StartCoroutine(Rotating(_star[1], 10f));
	}
	
	void StopRotate()
	{
		StopAllCoroutines ();
	}
	/// <summary>
	/// Color is a struct, so col is a copy and must be written back to image.color each frame for
	/// the fade to show. Scale follows alpha's direction at 0.02 per second, so the first star, at
	/// scale 1, dips to about 0.984 over a full fade.
	/// </summary>
	IEnumerator Rotating(Transform trans, float speed)
	{
		Image image = trans.GetComponent<Image>();
		Color col = image.color;
		float alpa = col.a;
		float dir = -1f;
		float scale = trans.localScale.x;
		while(true)
		{
			trans.Rotate(Vector3.back * Time.deltaTime * speed);
			alpa +=dir * Time.deltaTime;
			col.a = alpa;
			image.color = col;
			
			scale += dir * Time.deltaTime *0.02f;
			trans.localScale = Vector3.one * scale;
			
			if(dir == -1f && alpa <= 0.2f)
			{
				dir =1f;
			}
			else if(dir == 1f && alpa >= 1f)
			{
				dir = -1f;
			}
			
			yield return null;
		}
	}
}
