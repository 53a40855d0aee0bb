namespace Telrorex
{
	/// <summary>
	/// Analytics events that TrackingManager sends; the member name is the start of the event id
	/// (TrackingManager.getEventID joins it with the event's parameters).
	/// </summary>
	public enum TrackingType
	{
		DOWNLOAD_START,
		DOWNLOAD_COMPLETE,
		REGISTRATION,
		TUTORIAL_START,
		TUTORIAL_END,
		ACHIEVEMENT_UNLOCK,
		INVITE,
		FACEBOOK_INVITE,
		PLAY_LV10_STEP_COUNT,
		PLAY_LV20_STEP_COUNT,
	}
}
