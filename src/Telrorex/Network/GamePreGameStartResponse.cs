using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GamePreGameStart: what the item selection before a play shows.
	/// </summary>
	public class GamePreGameStartResponse : ServerWebResponse
	{
		public PuzzleItemData[] puzzle_item_list;
		public MissionData[] daily_mission_list;
		public MissionData[] limited_mission_list;
		public HirobaStatus hiroba_status;
		public int hiroba_onechance_played;
		public int hiroba_invitation_played;
		public string event_name;
		public BoostData boost_data;
	}
}
