// Stand-in for ShareBunch (a native share-sheet plugin): nothing is shown and nothing is shared.
public class ShareBunch
{
	private static readonly ShareBunch instance = new ShareBunch();

	public static ShareBunch GetInstance()
	{
		return instance;
	}

	public void ShareText(string text)
	{
	}
}
