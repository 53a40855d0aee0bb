// Stand-in for OnePF.OptionsVerifyMode (OpenIAB): how a store checks purchase signatures.
namespace OnePF
{
	public enum OptionsVerifyMode
	{
		VERIFY_SKIP,
	}
}
