// Stand-in for ShareBunch (a native share-sheet plugin): the phone's share sheet is not shown and nothing is
// posted; the texts offered to it are kept (Offered) for a host to show.
using System.Collections.Generic;

public class ShareBunch
{
	private static readonly ShareBunch instance = new ShareBunch();

	/// <summary>The texts offered to the share sheet, oldest first.</summary>
	public static readonly List<string> Offered = new List<string>();

	public static ShareBunch GetInstance()
	{
		return instance;
	}

	public void ShareText(string text)
	{
		Offered.Add(text);
	}
}
