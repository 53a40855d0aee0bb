namespace Telrorex
{
	/// <summary>
	/// Game events that AchievementManager.onEvent records; the member name is the start of the
	/// achievement ids that the event unlocks.
	/// </summary>
	public enum AchievementType
	{
		GetCombo,
		RecruitCast,
		UnlockStory,
	}
}
