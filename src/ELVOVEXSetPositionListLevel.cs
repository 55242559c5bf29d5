/*
 * Scrolls the level map so the highest unlocked level is in view when the map starts.
 */
using UnityEngine;
using System.Linq;
using Assets.Plugins.SmartLevelsMap.Scripts;



public class ELVOVEXSetPositionListLevel : MonoBehaviour {

	[SerializeField]
	private RectTransform screenContent;

	[SerializeField]
	private RectTransform backgroundContent;
	

	// Use this for initialization
	void Start () {

		// Max throws InvalidOperationException if no level is unlocked, because the sequence is
		// then empty.
		MoveToMaxLevelFocus(GetComponent<LevelsMap>().GetMapLevels().Where(l => !l.IsLocked).Select(l => l.Number).Max());
	}
	

	/// <summary>
	/// Places the level 150 units below the top by negating its y position, then clamps so the
	/// content never scrolls past either end. For example, with content 3000, view 1000 and level y
	/// 1200, the position is -1050, inside -2000 to 0. A level at y 100 would give 50, clamped to
	/// 0.
	/// </summary>
	public void MoveToMaxLevelFocus(int level) {
		float contentHeight = backgroundContent.sizeDelta.y;
		float bgHeight = screenContent.sizeDelta.y;
		
		var anchoredPos = -GetComponent<LevelsMap>().GetLevel(level).GetComponent<RectTransform>().anchoredPosition.y + 150;
		// Clamp the content position
		anchoredPos = Mathf.Max(anchoredPos, -contentHeight + bgHeight);
		anchoredPos = Mathf.Min(0, anchoredPos);
		
		backgroundContent.anchoredPosition3D = new Vector3(0, anchoredPos, 0);

		
	}
	/// <summary>
	/// Works out the diagonal in inches from pixels and DPI on each axis, and counts 6.5 inches or
	/// more as a tablet. For example, 1200 by 1920 pixels at 320 DPI is 3.75 by 6 inches, about
	/// 7.07.
	/// </summary>
	private bool IsTablet
	{
		get{
			float heightPixels = DisplayMetricsAndroid.HeightPixels;
			float yDpi= DisplayMetricsAndroid.YDPI;
			float inchHeight  = heightPixels / yDpi;

			float widthPixels = DisplayMetricsAndroid.WidthPixels;
			float xDpi = DisplayMetricsAndroid.XDPI;
			float inchWith = widthPixels / xDpi;

			

			double diagonalSize = Mathf.Sqrt(inchWith*inchWith + inchHeight * inchHeight);
			if(diagonalSize >= 6.5)
			{
				return true;
			}

			return false;
		}
	}
}
