namespace Telrorex
{
	/// <summary>
	/// A laid-out sequence of pieces made with the level editor (LevelEditorPiece on a grid of
	/// PieceTimelineSettingCommon.m_gridSize).
	/// </summary>
	public class PieceTimeline
	{
		/// <summary>How the editor's layout maps onto the river: by the time a piece comes in, or by
		/// the distance the river has flowed.</summary>
		public enum eMappingType
		{
			Time,
			Distance,
		}
	}
}
