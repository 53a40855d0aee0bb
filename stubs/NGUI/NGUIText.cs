// Stand-in for NGUI's NGUIText: the colour encoding that labels use in their text ("[RRGGBB]...[-]").
using UnityEngine;

public static class NGUIText
{
	/// <summary>The colour as six hex digits, RRGGBB.</summary>
	public static string EncodeColor(Color c)
	{
		return Channel(c.r) + Channel(c.g) + Channel(c.b);
	}

	/// <summary>The text wrapped in a colour tag: "[RRGGBB]text[-]".</summary>
	public static string EncodeColor(string text, Color c)
	{
		return "[" + EncodeColor(c) + "]" + text + "[-]";
	}

	static string Channel(float v)
	{
		int i = (int)System.MathF.Round(System.Math.Clamp(v, 0f, 1f) * 255f);
		return i.ToString("X2");
	}
}
