using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of GameFairytailStory: the story text of a fairy tale.
	/// </summary>
	public class GameFairytailStoryResponse : ServerWebResponse
	{
		public string story;
	}
}
