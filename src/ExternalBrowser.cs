using UnityEngine;

/// <summary>Opens pages outside the game: a URL in the browser, or the game's page in the store.</summary>
public static class ExternalBrowser
{
	public static void OpenURL(string in_url)
	{
		Application.OpenURL(in_url);
	}

	/// <summary>Opens the store page where the newest version of the game is downloaded.</summary>
	public static void LaunchAppDownloadPage()
	{
		Application.OpenURL(RateUtil.StorePageURL);
	}
}
