// Stand-in for gogame.GoWrap (the GoWrap SDK): no menu is shown and no event or purchase is tracked
// or sent.
namespace gogame
{
	public class GoWrap
	{
		public static readonly GoWrap INSTANCE = new GoWrap();

		private GoWrap()
		{
		}

		public void setGuid(string guid)
		{
		}

		public void showMenu()
		{
		}

		public void trackEvent(string name, string category)
		{
		}

		public void trackEvent(string name, string category, long value)
		{
		}

		public void trackPurchase(string productId, string currencyCode, double price)
		{
		}
	}
}
