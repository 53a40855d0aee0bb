using System.IO;

namespace Framework
{
	/// <summary>
	/// Device checks of the native plugin. DetectRoot looks for the files a rooted device
	/// carries (the su binary and the superuser app) and sets IsHackDevice.
	/// </summary>
	public static class CppPluginFramework
	{
		static readonly string[] s_rootFiles =
		{
			"/system/bin/su",
			"/system/xbin/su",
			"/sbin/su",
			"/system/app/Superuser.apk",
		};

		public static bool IsHackDevice { get; private set; }

		public static void DetectRoot()
		{
			IsHackDevice = System.Array.Exists(s_rootFiles, File.Exists);
		}
	}
}
