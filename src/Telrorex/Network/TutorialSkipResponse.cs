using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of TutorialSkip: only the common reply fields.
	/// </summary>
	public class TutorialSkipResponse : ServerWebResponse
	{
	}
}
