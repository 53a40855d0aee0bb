using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameLogin: the logged-in account and its settings.
	/// </summary>
	public class GameLoginResponse : ServerWebResponse
	{
		public int user_id;
		public string sn_id;
		public string inquiry_id;
		public int use_tutorial_chara_id;
		public int[] tutorial_chara_list;
		public UrlData[] url_list;
		public string achievement;
		public int sandbox;
	}
}
