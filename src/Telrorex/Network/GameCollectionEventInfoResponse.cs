using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameCollectionEventInfo: the state of the collection event.
	/// </summary>
	public class GameCollectionEventInfoResponse : ServerWebResponse
	{
		public CollectionEventInfo collection_event_info;
	}
}
