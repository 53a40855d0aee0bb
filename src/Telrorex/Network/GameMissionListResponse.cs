/*
 * Carries the mission screen data from GameMissionList: regular, daily and limited missions,
 * posters, clear counts and the critic event panel.
 */
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameMissionList: the missions and posters.
	/// </summary>
	public class GameMissionListResponse : ServerWebResponse
	{
		public MissionData[] regular_mission_list;
		public MissionData[] daily_mission_list;
		public MissionData[] limited_mission_list;
		public PosterData[] poster_list;
		public int regular_mission_clear_num;
		public int limited_mission_clear_num;
		public int daily_mission_sale_flg;
		public MissionDispCriticEvent critic_event;
		/// <summary>
		/// Kept as a string; this type does no parsing.
		/// </summary>
		public string limited_mission_end_tm;
	}
}
