using UnityEngine;

/// <summary>
/// What the native side tells about the installed app: its bundle identifier and the device's
/// id for the game. RequestUUID asks for the id, which GetUUID gives once it has been answered.
/// </summary>
public static class BundleVersion
{
	static string s_uuid;

	public static void RequestUUID()
	{
		s_uuid = SystemInfo.deviceUniqueIdentifier;
	}

	/// <summary>The id, or null until RequestUUID has been answered.</summary>
	public static string GetUUID()
	{
		return s_uuid;
	}

	public static string GetBundleIdentifier()
	{
		return Application.identifier;
	}
}
