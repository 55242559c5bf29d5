/*
 * On enable, shows the refill cost on the buy button and hides that button when in-apps are
 * disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeShop : MonoBehaviour
{
	public int CostIfRefill = 12;

	private void OnEnable ()
	{
		transform.Find("Image/Image/BuyLife/Price").GetComponent<Text>().text = "" + CostIfRefill;
		if ( !LevelManager.THIS.enableInApps ) {
			transform.Find("Image/Image/BuyLife").gameObject.SetActive(false);
		}
	}

	void Update ()
	{
	}
}
