// Stand-in for OnePF.Inventory (OpenIAB, in the variant this game uses): the products the store
// listed and the purchases it holds. Purchases are kept in order and found by their developer
// payload, the id the game gave the purchase.
using System.Collections.Generic;

namespace OnePF
{
	public class Inventory
	{
		private readonly List<SkuDetails> skus = new List<SkuDetails>();
		private readonly List<Purchase> purchases = new List<Purchase>();

		internal Inventory(IEnumerable<SkuDetails> skus, IEnumerable<Purchase> purchases)
		{
			this.skus.AddRange(skus);
			this.purchases.AddRange(purchases);
		}

		public List<SkuDetails> GetAllAvailableSkus()
		{
			return new List<SkuDetails>(skus);
		}

		public List<Purchase> GetAllPurchases()
		{
			return new List<Purchase>(purchases);
		}

		public int GetNumPurchases()
		{
			return purchases.Count;
		}

		public string getPurchaseID(int index)
		{
			return purchases[index].DeveloperPayload;
		}

		public Purchase GetPurchase(string id)
		{
			return purchases.Find(p => p.DeveloperPayload == id);
		}

		public void AddPurchase(Purchase purchase)
		{
			ErasePurchase(purchase.DeveloperPayload);
			purchases.Add(purchase);
		}

		public void ErasePurchase(string id)
		{
			purchases.RemoveAll(p => p.DeveloperPayload == id);
		}
	}
}
