using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of IapUserAgeChangeExec: whether the birth date is now registered.
	/// </summary>
	public class IapUserAgeChangeExecResponse : ServerWebResponse
	{
		public int registered;
	}
}
