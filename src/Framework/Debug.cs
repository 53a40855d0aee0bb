namespace Framework
{
	/// <summary>
	/// The framework's log. LogoMain names it as its Debug (using Debug = Framework.Debug) and
	/// calls none of it, so it holds nothing yet.
	/// </summary>
	public static class Debug
	{
	}
}
