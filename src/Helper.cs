using UnityEngine;

public static class Helper
{
	/// <summary>
	/// "RRGGBBAA" in hex, for example "8DFF18FF" for an opaque green.
	/// </summary>
	public static Color HexColor(string hex)
	{
		byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
		byte a = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
		return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
	}

	/// <summary>
	/// The value padded with leading zeros to at least digits characters: 7 with 2 gives "07".
	/// </summary>
	public static string GetString(int value, int digits)
	{
		return value.ToString().PadLeft(digits, '0');
	}
}
