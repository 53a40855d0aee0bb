using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "TutorialSkip". Skips the first tutorial at the given step.
	/// Parameters sent: step.
	/// </summary>
	public class TutorialSkipRequest : ServerWebRequest
	{
		private TutorialSkipRequest(Dictionary<string, object> p) : base("TutorialSkip", typeof(TutorialSkipResponse), p)
		{
		}

		public static TutorialSkipRequest Create(int step)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("step", step);
			return new TutorialSkipRequest(p);
		}
	}
}
