using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GamePreRegistration: the result code and message of a redeemed code.
	/// </summary>
	public class GamePreRegistrationResponse : ServerWebResponse
	{
		public string info_msg;
		public int code;
	}
}
