// Stand-in for NGUI's Localization: the current language and key lookup. No table is loaded here,
// so Get gives the key back.
using UnityEngine;

public static class Localization
{
	/// <summary>The selected language, kept in PlayerPrefs under "Language" as NGUI keeps it; "English" until one is set.</summary>
	public static string language
	{
		get { return PlayerPrefs.GetString("Language", "English"); }
		set { PlayerPrefs.SetString("Language", value); }
	}

	/// <summary>The text for the key; with no table loaded, the key itself.</summary>
	public static string Get(string key)
	{
		return key;
	}
}
