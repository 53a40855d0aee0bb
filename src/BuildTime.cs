/// <summary>
/// Written by the build: the version (major.minor.patch) followed by the build's date and time
/// (yyyyMMddHHmm).
/// </summary>
public static class BuildTime
{
	public const string BUILD_VERSION = "1.0.0.202612140000";
}
