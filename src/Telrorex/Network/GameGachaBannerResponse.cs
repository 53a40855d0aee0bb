using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameGachaBanner: the gacha list, the tab badges and the banners of the gacha
	/// screen.
	/// </summary>
	public class GameGachaBannerResponse : ServerWebResponse
	{
		public GachaData[] gacha_list;
		public int gacha_badge_event;
		public int gacha_badge_normal;
		public BannerData[] banner_list;
	}
}
