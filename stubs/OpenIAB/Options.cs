// Stand-in for OnePF.Options (OpenIAB): the settings handed to OpenIAB.init. The stand-in store keeps
// them and needs none of them.
using System.Collections.Generic;

namespace OnePF
{
	public class Options
	{
		public int checkInventoryTimeoutMs;
		public int discoveryTimeoutMs;
		public bool checkInventory;
		public OptionsVerifyMode verifyMode;
		public string[] prefferedStoreNames;
		public string[] availableStoreNames;
		public Dictionary<string, string> storeKeys;
		public SearchStrategy storeSearchStrategy;
	}
}
