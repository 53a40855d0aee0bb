using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Reply of TutorialPurchase: only the common reply fields.
	/// </summary>
	public class TutorialPurchaseResponse : ServerWebResponse
	{
	}
}
