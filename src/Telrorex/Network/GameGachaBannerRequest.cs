using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameGachaBanner". Asks for the gacha list, its badges and
	/// banners.
	/// </summary>
	public class GameGachaBannerRequest : ServerWebRequest
	{
		private GameGachaBannerRequest(Dictionary<string, object> p) : base("GameGachaBanner", typeof(GameGachaBannerResponse), p)
		{
		}

		public static GameGachaBannerRequest Create()
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			return new GameGachaBannerRequest(p);
		}
	}
}
