using UnityEngine;

/// <summary>Sends the player to the game's store page to rate it.</summary>
public static class RateUtil
{
	/// <summary>The game's page in the store (the game is sold on Google Play).</summary>
	internal static string StorePageURL
	{
		get { return "market://details?id=" + BundleVersion.GetBundleIdentifier(); }
	}

	public static void OpenRate()
	{
		Application.OpenURL(StorePageURL);
	}
}
