/*
 * Keeps two star images behind the gift spinning and pulsing while the object is enabled. Enabling
 * resets their scales, dims the second star to half alpha and starts one Rotating coroutine per
 * star; disabling stops them all.
 */
using System.Collections;
using UnityEngine;
public class ELVOVEXAnimatonStarRotateBehindGift : MonoBehaviour
{
	[SerializeField]
	private RectTransform[] _star = null;

	private void OnEnable()
	{
		StartRotate();
	}
	private void OnDisable() {
		StopRotate();
	}

	private void StartRotate()
	{
		//Rotate Star 1
		_star[0].localScale = Vector3.one;
		// The second star starts larger and at alpha 0.5, so its fade cycle runs out of step with
		// the first.
		_star[1].localScale = new Vector3(1.1f, 1.1f, 1);

		var tempColor = _star[1].GetComponent<UnityEngine.UI.Image>().color;
		tempColor.a = 0.5f;
		_star[1].GetComponent<UnityEngine.UI.Image>().color = tempColor;
		StartCoroutine(Rotating(_star[0],10));
		StartCoroutine(Rotating(_star[1],10));
	}

	private void StopRotate()
	{
		StopAllCoroutines();
	}
	IEnumerator Rotating(Transform trans, float speed)
	{
		UnityEngine.UI.Image image = trans.GetComponent<UnityEngine.UI.Image>();
		Color col = image.color;
		float alpa = col.a;
		float dir = -1;
		float scale = trans.localScale.x;
		while (true)
		{
			trans.Rotate(Vector3.back * Time.deltaTime * speed);
			alpa += dir * Time.deltaTime;
			col.a = alpa;
			image.color = col;
			scale += dir * Time.deltaTime*0.02f;
			trans.localScale = Vector3.one * scale;
			if (dir == -1 && alpa<=0.2f)
			{
				dir = 1;
			}
			else if(dir==1 && alpa>=1)
			{
				dir = -1;
			}
			yield return null;
		}
	}
}
