using System.Collections.Generic;
using Framework;

namespace Telrorex.Network
{
	/// <summary>
	/// Request of the server API "TutorialPurchase". Reports a step of the purchase tutorial.
	/// Parameters sent: purchase_step, character_id.
	/// </summary>
	public class TutorialPurchaseRequest : ServerWebRequest
	{
		private TutorialPurchaseRequest(Dictionary<string, object> p) : base("TutorialPurchase", typeof(TutorialPurchaseResponse), p)
		{
		}

		public static TutorialPurchaseRequest Create(string purchase_step, int character_id)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("purchase_step", purchase_step);
			p.Add("character_id", character_id);
			return new TutorialPurchaseRequest(p);
		}
	}
}
