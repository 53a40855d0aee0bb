namespace Framework
{
	/// <summary>
	/// Which sharing apps the device has. The check asks the platform for the app's package;
	/// this platform has no app launcher, so none is installed.
	/// </summary>
	public static class SocialUtil
	{
		public static bool twitterInstalled
		{
			get { return false; }
		}

		public static bool lineInstalled
		{
			get { return false; }
		}
	}
}
