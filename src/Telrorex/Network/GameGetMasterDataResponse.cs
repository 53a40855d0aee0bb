using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameGetMasterData: each master data table by name, as JSON text.
	/// </summary>
	public class GameGetMasterDataResponse : ServerWebResponse
	{
		public MDBase[] md_base;
	}
}
