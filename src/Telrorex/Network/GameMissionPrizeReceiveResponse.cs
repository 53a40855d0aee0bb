using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameMissionPrizeReceive: the missions after a prize was received.
	/// </summary>
	public class GameMissionPrizeReceiveResponse : ServerWebResponse
	{
		public int regular_mission_update;
		public MissionData[] regular_mission_list;
		public int regular_mission_clear_num;
		public int limited_mission_update;
		public MissionData[] limited_mission_list;
		public int limited_mission_clear_num;
		public int present_num;
	}
}
