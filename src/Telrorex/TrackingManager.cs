/*
 * Builds an event ID from the tracking type's name and any extra parameters, then sends it with a
 * category, and optionally a value, to GoWrap's trackEvent.
 */
using UnityEngine;
using Framework;

namespace Telrorex
{
public class TrackingManager : SingletonBase<TrackingManager> 
{
	public static void onEvent(TrackingType eventType, string category, params string[] eventParams)
	{	

		string eventId = getEventID (eventType, eventParams);
		gogame.GoWrap.INSTANCE.trackEvent (eventId, category);

	}

	public static void onEventWithValue(TrackingType eventType, string category, long value, params string[] eventParams)
	{	
		string eventId = getEventID (eventType, eventParams);
		gogame.GoWrap.INSTANCE.trackEvent (eventId, category,value);

	}

	private static string getEventID(TrackingType eventType, params string[] eventParams)
	{
		//イベントIDを作成
		string eventId = eventType.ToString();
		// The ID is the type name with each parameter appended after an underscore: parameters "a"
		// and "b" add "_a_b", and no parameters leave the plain name.
		if (eventParams != null && eventParams.Length > 0) {
			for (int i = 0; i < eventParams.Length; i++) {
				eventId += "_" + eventParams [i];
			}
		}
		return eventId;
	}

}
}
