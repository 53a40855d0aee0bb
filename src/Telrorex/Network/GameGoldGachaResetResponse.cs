using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameGoldGachaReset: the gacha state after the gold gacha count was reset.
	/// </summary>
	public class GameGoldGachaResetResponse : ServerWebResponse
	{
		public GachaResultData[] result;
		public CharacterData[] characters;
		public int[] enable_character_id_list;
		public GachaData gacha_data;
		public UserData user_data;
		public GachaData[] gacha_list;
		public BannerData[] banner_list;
		public StaminaData stamina_data;
	}
}
