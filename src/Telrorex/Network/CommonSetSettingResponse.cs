using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of CommonSetSetting: only the common reply fields.
	/// </summary>
	public class CommonSetSettingResponse : ServerWebResponse
	{
	}
}
