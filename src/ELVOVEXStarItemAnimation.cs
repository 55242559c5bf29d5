/*
 * Makes two star sprites spin, fade and pulse while enabled. OnEnable resets their scales and
 * starts one endless coroutine per star, and OnDisable stops them.
 */
using UnityEngine;
using System.Collections;

public class ELVOVEXStarItemAnimation : MonoBehaviour {
	[SerializeField]
	private Transform[] _star;
	public ELVOVEXStarItemAnimation()
	{
	}

	void OnEnable()
	{
		StartRotate ();

	}
	void OnDisable()
	{
		StopRotate ();
	}

	/// <summary>
	/// _star needs at least two entries. Alpha is not reset, so a re-enabled star resumes fading
	/// from where it stopped.
	/// </summary>
	void StartRotate()
	{
		_star [0].localScale = new Vector3 (0.5f, 0.5f, 1f);
		_star [1].localScale = new Vector3 (0.45f, 0.45f, 1f);

		StartCoroutine(Rotating(_star[0], 10f));
		StartCoroutine(Rotating(_star[1], 10f));
	}

	void StopRotate()
	{
		StopAllCoroutines ();
	}
	/// <summary>
	/// Each frame the star turns 10 degrees per second. Alpha moves at 1 per second between 0.2 and
	/// 1, and scale at 0.02 per second in the same direction. For example, a fade from 1 to 0.2
	/// takes about 0.8 s and shrinks a 0.5 scale to about 0.484. Since the bounds are checked after
	/// each step, alpha can pass them by one frame's change.
	/// </summary>
	IEnumerator Rotating(Transform trans, float speed)
	{
		SpriteRenderer sprite = trans.GetComponent<SpriteRenderer>();
		Color col = sprite.color;
		float alpa = col.a;
		float dir = -1f;
		float scale = trans.localScale.x;
		while(true)
		{
			trans.Rotate(Vector3.back * Time.deltaTime * speed);
			alpa +=dir * Time.deltaTime;
			col.a = alpa;
			sprite.color = col;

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
