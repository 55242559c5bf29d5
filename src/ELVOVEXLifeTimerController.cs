/*
 * Switches a life display between the life count and a timer text, based on InitScript.Instance
 * life compared with CapOfLife.
 */
using UnityEngine;
using UnityEngine.UI;

public class ELVOVEXLifeTimerController : MonoBehaviour {
	[SerializeField]
	private Text _lifeText;
	[SerializeField]
	private Text _timerText;
	// Use this for initialization
	void Start () {


	}

	void Update()
	{
		// The timer shows when lives are at or above the cap, or below 1. The enabled and
		// activeSelf checks make each switch happen once per change, so the bobble plays only on
		// entering timer mode.
		if(InitScript.Instance.GetLife()>= InitScript.Instance.CapOfLife || InitScript.Instance.GetLife()<1)
		{
			if(!_timerText.enabled)
			{
				_timerText.enabled = true;
				_lifeText.gameObject.SetActive(false);

				ELVOVEXAnimationButtonExtension.AnimationBobblePlay(_timerText.rectTransform,null);
				
			}
		}
		else
		{
			if(!_lifeText.gameObject.activeSelf)
			{
				_timerText.enabled = false;
				_lifeText.gameObject.SetActive(true);
			}
		}
	}

}
