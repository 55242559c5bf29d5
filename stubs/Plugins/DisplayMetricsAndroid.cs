// Stand-in for the Android display-metrics plugin: screen size and density from settings, with a common phone's values by default.
using System;
using System.Globalization;

public static class DisplayMetricsAndroid
{
	public static int WidthPixels { get { return (int)Setting("DISPLAY_STANDIN_WIDTH", 1080); } }
	public static int HeightPixels { get { return (int)Setting("DISPLAY_STANDIN_HEIGHT", 1920); } }
	public static float XDPI { get { return Setting("DISPLAY_STANDIN_DPI", 420f); } }
	public static float YDPI { get { return Setting("DISPLAY_STANDIN_DPI", 420f); } }

	private static float Setting(string name, float fallback)
	{
		float value;
		string text = Environment.GetEnvironmentVariable(name);
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value > 0 ? value : fallback;
	}
}
