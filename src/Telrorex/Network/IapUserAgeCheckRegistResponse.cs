using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of IapUserAgeCheckRegist: whether a birth date is registered, and the text to show
	/// when it is not.
	/// </summary>
	public class IapUserAgeCheckRegistResponse : ServerWebResponse
	{
		public int registered;
		public string message;
	}
}
