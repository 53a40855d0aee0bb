/*
 * Wraps the OpenIAB billing plugin behind static methods and passes its callbacks on to one named
 * Unity GameObject by SendMessage, using the method names held in InitInfo. Create subscribes the
 * handlers and starts the plugin. RequestProductsData asks for the inventory, and the success
 * handler packs the products into a semicolon string in the same format that UpdateProductList
 * parses into productinfo_list. SelectProduct starts a purchase, which is recorded in the shared
 * m_inventory, read back as a transaction by index and ID, and removed by consuming it. All state
 * is static, so a single configuration serves the whole process.
 */
using UnityEngine;
using System.Collections.Generic;
using OnePF;
using System;
using System.Text;
using MiniJSON;

public class InAppPurchase
{
	public class Verbose : TALVORA.Common.Verbose<Verbose> {}

#region Variables	
	private static List<string> productid_list = new List<string>();
	private static Dictionary<string, ProductInfo> productinfo_list = new Dictionary<string, ProductInfo>();
	private static List<TransactionInfo> transaction_list = new List<TransactionInfo>();
	/// <summary>
	/// False from RequestProductsData until UpdateProductList has parsed a list.
	/// </summary>
	private static bool m_isloaded = false;
	/// <summary>
	/// Set true only by a successful inventory query and set false by a failed one.
	/// </summary>
	private static bool m_canPayment = false;
	/// <summary>
	/// Latest inventory from the plugin. It is null before the first successful query and after a
	/// failed one, and while it is null every transaction method returns 0, empty or false.
	/// </summary>
	private static Inventory m_inventory = null;
	#endregion
	
	public static bool CanMakePayments()
	{
		return m_canPayment;
	}
	public struct ProductInfo
	{
		public bool valid;
		public string productID;
		public string name;
		public string price;
		public string currency;
    }
	
	public struct TransactionInfo
	{
		public string transactionID;
		public string productID;
		public string orderID;
		public string receipt;
		/// <summary>
		/// GetTransactionInfo always sets this to 0, even though the data and signature inside the
		/// receipt are Base64 text.
		/// </summary>
		public int isBase64Encoded;
		
		public void clear()
		{
			transactionID = string.Empty;
			productID = string.Empty;
			orderID = string.Empty;
			receipt = string.Empty;
			isBase64Encoded = 0;
		}
		
		/// <summary>
		/// A cleared or default struct counts as invalid because its transactionID is empty or
		/// null.
		/// </summary>
		public bool isValid()
		{
			return !string.IsNullOrEmpty(transactionID);
		}
	}
	
	public struct InitInfo {
		public string gameObjectName;
		public string cbSetupFinished;
		public string cbSetupFailed;
		public string cbUpdateProductList;
		public string cbPurchaseSuccess;
		public string cbPurchaseFailure;
		public string cbPurchaseRestore;
		public string cbPurchaseDeferred;
	}

	#region Function
	private static InitInfo m_initInfo;
  // InAppPurchase が呼び出すコールバックメソッド名(通常は変更の必要は無い)
	public static void Create(InitInfo initInfo)
    {
		m_initInfo = initInfo;
		productid_list.Clear();
		
		OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		
		const string googlePublicKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		
        var options = new Options {
			checkInventoryTimeoutMs = 20000,
			discoveryTimeoutMs = 10000,
			checkInventory = false,
			verifyMode = OptionsVerifyMode.VERIFY_SKIP,
			prefferedStoreNames = new [] { OpenIAB_Android.STORE_GOOGLE },
			availableStoreNames = new [] { OpenIAB_Android.STORE_GOOGLE },
			storeKeys = new Dictionary<string, string> { { OpenIAB_Android.STORE_GOOGLE, googlePublicKey } },
			storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT
		};
		
		OpenIAB.init(options);
		OpenIAB.setGameUserId(Framework.SaveContext.loginAccount);
	}
	public static void Destroy()
    {
		OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

#region Purchase Event Handling
    private static void billingSupportedEvent() {
		// GameObject.Find returns null when no object has that name, so the receiver must exist
		// whenever the plugin raises an event, or SendMessage fails.
		GameObject.Find(m_initInfo.gameObjectName).SendMessage (m_initInfo.cbSetupFinished, string.Empty);
    }
    private static void billingNotSupportedEvent(string error) {
		GameObject.Find(m_initInfo.gameObjectName).SendMessage (m_initInfo.cbSetupFailed, string.Empty);
    }
    /// <summary>
    /// With SKUs a and b the message is "a;TitleA;120.0;JPY;b;TitleB;240.0;JPY". Each product is
    /// four fields, and products are also separated by ';', so UpdateProductList can split the
    /// whole string on ';'. A null inventory changes no state and sends nothing.
    /// </summary>
    private static void queryInventorySucceededEvent(Inventory inventory) {
		if (inventory != null)
		{
			m_inventory = inventory;
			m_canPayment = true;
			// データを積む
			var data = string.Empty;
			bool is_first = true;
			var skus = m_inventory.GetAllAvailableSkus ();
			foreach (var item in skus)
			{
				if(is_first){
					is_first = false;
				}else{
					data += ";";
				}
				data += (item.Sku + ";" + item.Title + ";" + item.Price + ";" + item.CurrencyCode);
			}
			GameObject.Find(m_initInfo.gameObjectName).SendMessage (m_initInfo.cbUpdateProductList, data);
		}
    }
    private static void queryInventoryFailedEvent(string error) {
		
		m_canPayment = false;
		m_inventory = null;
    }
    /// <summary>
    /// Without an inventory from a successful query, the purchase is not recorded and never shows
    /// up in GetTransactionNum. The success message carries the developer payload that was given to
    /// SelectProduct.
    /// </summary>
    public static void purchaseSucceededEvent(Purchase purchase) {
		if (m_inventory != null)
		{
			m_inventory.AddPurchase(purchase);
		}
		GameObject.Find(m_initInfo.gameObjectName).SendMessage (m_initInfo.cbPurchaseSuccess, purchase.DeveloperPayload);
    }
    public static void purchaseFailedEvent(int errorCode, string errorMessage) {
		// The failure event carries no payload, so the uniq_id saved by the last SelectProduct is
		// sent instead, and the error code and message are dropped.
		GameObject.Find(m_initInfo.gameObjectName).SendMessage (m_initInfo.cbPurchaseFailure, tmpDevPayload);
    }
    private static void consumePurchaseSucceededEvent(Purchase purchase) {
		if (m_inventory != null)
		{
			// A purchase leaves the inventory only here, after the store confirms consumption, and
			// it is looked up by the purchase's developer payload.
			m_inventory.ErasePurchase(purchase.DeveloperPayload);
		}
    }
    private static void consumePurchaseFailedEvent(string error) {
	}
	#endregion
	
	public static void AddProductID(string pid)
	{
		productid_list.Add (pid);
	}
	
	/**	プロダクトデータの取得要求
	*	プロダクトの準備が完了した場合は Messageで通知する */
	public static void RequestProductsData()
	{
		// 再取得も処理できるように、　プロダクトIDのクリアは行わない
		
		// 連想配列への格納だけは再取得を行うように修正しておこう
		var product_ids = new List<string>();
		for(int i = 0; i < productid_list.Count; ++i)
		{
			product_ids.Add (productid_list[i]);
		}
		OpenIAB.queryInventory(product_ids.ToArray());
		
		// m_isloaded stays false until UpdateProductList runs again. productinfo_list is
		// overwritten entry by entry and never cleared, so products from earlier requests can
		// still be read.
		m_isloaded = false;
	}

    /*
     * Event 通知用メソッド
     */
	public static void UpdateProductList(string res)
	{
		// GoogleのPlayStoreから返ってくるのは以下のような形式の列
		//  sample;テスト課金;120.0;JPY
		var args = res.Split (';');
		// The i + 3 < Length test takes only complete groups of four: eight fields give two
		// products, and a trailing group of fewer than four is ignored. An empty string splits
		// into one empty field, so no product is added but m_isloaded still becomes true.
		for(int i = 0; i + 3 < args.Length; i += 4)
		{
			var pInfo = new ProductInfo();
			pInfo.productID = args[i];
			pInfo.name = args[i+1];
			pInfo.price = args[i+2];
			pInfo.currency = args[i+3];
			pInfo.valid = true;
			productinfo_list[pInfo.productID] = pInfo;
		}
		m_isloaded = true;
    }
	public static bool IsProductsDownloaded()
	{
		return m_isloaded;
	}
	
	/// <summary>
	/// Returns true in every case, so callers detect a missing product by info.valid being false.
	/// On a miss, the other fields of info keep whatever the caller passed in.
	/// </summary>
	public static bool GetProductInfo(string pid, ref ProductInfo info)
	{
		// イレギュラーなケースではあるが、 プロダクトデータの取得完了前はここには来ない想定
		if (productinfo_list.ContainsKey(pid))
		{
			info = productinfo_list[pid];
		}
		else{
			info.valid = false;
		}
		
		return true;
	}

    /*
     * Product 選択
     * ※ プロダクトデータは取得済の前提
     */
    private static string tmpDevPayload = string.Empty;
	public static bool SelectProduct(string pid, string uniq_id)
	{
		// Only the latest uniq_id is kept, so if a second purchase starts before the first ends, a
		// failure reports the second ID.
		tmpDevPayload = uniq_id;
		OpenIAB.purchaseProduct(pid, uniq_id);
		
		return true;
	}

    /*
     * Transaction処理
     * ※ isBase64Encoded をリセットしておく
     */
	[CLSCompliant(false)]
    public static uint GetTransactionNum()
    {
        if (m_inventory == null)
        {
            return 0;
        }
		
		// Counts every purchase held in the inventory, including those added by
		// purchaseSucceededEvent that consumePurchaseSucceededEvent has not yet erased.
		var ret = (uint)m_inventory.GetNumPurchases();
		
		return ret;
    }
    public static string GetTransactionID(int idx)
    {
        if (m_inventory == null)
        {
            return string.Empty;
        }
		return m_inventory.getPurchaseID(idx);
    }
    public static bool GetTransactionInfo(string tid, ref TransactionInfo info)
    {
		if (m_inventory == null)
		{
			return false;
		}
		
		var purchase = m_inventory.GetPurchase (tid);
		if (purchase != null)
		{
			info.transactionID = tid;
			info.productID = purchase.Sku;
			info.orderID = purchase.OrderId;
			info.isBase64Encoded = 0;
						
			// Encoding.UTF8.GetBytes throws on null, so the purchase must carry both OriginalJson
			// and Signature. The receipt becomes JSON with three keys: data and signature as
			// Base64 text, and product_id as the plain SKU.
			var bytesData = Encoding.UTF8.GetBytes (purchase.OriginalJson);
			var dataBase64 = Convert.ToBase64String (bytesData);
			bytesData = Encoding.UTF8.GetBytes (purchase.Signature);
			var signatureBase64 = Convert.ToBase64String (bytesData);
			
			// サーバへJSON形式に変換して送信する
			var entity = new Dictionary<string, object>();
			entity["data"] = dataBase64;
			entity["signature"] = signatureBase64;
			entity["product_id"] = purchase.Sku;
			info.receipt = Json.Serialize(entity);
			
		    return true;
		}
		
        return false;
    }
    public static bool FinishTransaction(string tid)
    {
		if (m_inventory == null)
		{
			return false;
		}

		var purchase = m_inventory.GetPurchase (tid);
		if (purchase != null)
		{
			// This only requests consumption before returning true. The purchase stays in the
			// inventory until consumePurchaseSucceededEvent erases it, and a failed consume leaves
			// it there.
			OpenIAB.consumeProduct(purchase);
			return true;
		}
		
		return false;
    }
	public static void ForceFinishTransactionAll()
	{
		if (m_inventory == null)
		{
			return;
		}
		// Consumes every held purchase, whether or not its transaction has been processed.
		var purchases = m_inventory.GetAllPurchases();
		foreach(var p in purchases)
		{
			OpenIAB.consumeProduct(p);
		}
	}
	#endregion
}
