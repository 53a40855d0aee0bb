// Stand-in for OnePF.SearchStrategy (OpenIAB): how OpenIAB picks a store on the device.
namespace OnePF
{
	public enum SearchStrategy
	{
		INSTALLER_THEN_BEST_FIT,
	}
}
