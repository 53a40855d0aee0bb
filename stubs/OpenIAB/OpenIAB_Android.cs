// Stand-in for OnePF.OpenIAB_Android (OpenIAB): the store names of the Android back end.
namespace OnePF
{
	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
	}
}
