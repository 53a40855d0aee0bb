using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "GameFairytailStory". Asks for the story text of a fairy tale.
	/// Parameters sent: fairytale_id.
	/// </summary>
	public class GameFairytailStoryRequest : ServerWebRequest
	{
		private GameFairytailStoryRequest(Dictionary<string, object> p) : base("GameFairytailStory", typeof(GameFairytailStoryResponse), p)
		{
		}

		public static GameFairytailStoryRequest Create(int fairytale_id)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("fairytale_id", fairytale_id);
			return new GameFairytailStoryRequest(p);
		}
	}
}
