using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameUserPersonalData: the profile of a player.
	/// </summary>
	public class GameUserPersonalDataResponse : ServerWebResponse
	{
		public PersonalData personal_data;
	}
}
