using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameTutorialStart: the tutorial pieces and prizes.
	/// </summary>
	public class GameTutorialStartResponse : ServerWebResponse
	{
		public UserData user_data;
		public int[] piece_chara_list;
		public PrizeData[] prize_data_list;
		public int[] prize_tutorial_id_list;
	}
}
