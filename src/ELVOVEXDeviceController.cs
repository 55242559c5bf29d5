/*
 * On Awake, picks the home-screen texture for this RawImage by device. Phones, and tablets whose
 * camera aspect is below 0.75, get the second texture; other tablets keep their current one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ELVOVEXDeviceController : MonoBehaviour {

	/// Type of Devices
	[SerializeField]
	private Texture2D[] sprite_home_screen;

	private void Awake() {
		if (!IsTablet) {
			gameObject.GetComponent<RawImage>().texture = sprite_home_screen[1];
		} else {
			if (IsTap10) {
				gameObject.GetComponent<RawImage>().texture = sprite_home_screen[1];
			}
		}
	}

	bool IsTablet {
		get {
			// Width and height in inches are pixels over DPI, and a diagonal of 6.5 or more counts
			// as a tablet.
			float height = DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.YDPI;
			float width =  DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.XDPI;
			double size = Mathf.Sqrt (width * width + height * height);
			if (size >= 6.5) {
				return true;
			}
			return false;
		}
	}

	bool IsTap10 {
		get {
			Debug.Log ("Camera aspect : " + Camera.main.aspect);
			if (Camera.main.aspect < 0.75f) {
				return true;
			}
			return false;
		}
	}
}
