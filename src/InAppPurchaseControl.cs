using System.Collections.Generic;

/// <summary>
/// The store side of in-app purchases, one resident component. It sets the store up through
/// InAppPurchase (which finds this component by its game object's name to send the store's
/// answers), reads the store's purchases not yet finished and the store's data (price, currency)
/// of the products on sale, and keeps the state that the shop waits on. How a purchase is started,
/// completed and reported is the subclass's (InAppPurchaseControlTrois): the store answers reach it
/// through the On* methods below.
/// </summary>
public abstract class InAppPurchaseControl : TALVORA.Common.Singleton<InAppPurchaseControl>
{
	/// <summary>
	/// In order: a state at or past INITIALIZED means the store is set up and its purchases are known.
	/// </summary>
	public enum eState
	{
		NOT_INITIALIZED,	// not set up yet, or the setup failed
		INITIALIZING,		// the store is being set up and its purchases read
		INITIALIZED,		// the store is ready
		LIST_UPDATING,		// the store's data of the products on sale is being read
		LIST_UPDATED,		// GetProductInfo gives the store's data of the products on sale
	}

	/// <summary>Why a purchase did not begin.</summary>
	public enum PURCHASE_START_RESULT
	{
		REJECTED,	// refused before the store (a parent's consent was needed and not given)
		ABORTED,	// stopped in the store (cancelled, not paid)
		DEFERRED,	// held by the store until someone approves it
		FAILURE,	// the server could not start it
	}

	/// <summary>Why the server did not complete a purchase.</summary>
	public enum PURCHASE_COMPLETE_RESULT
	{
		FAILURE,
		INVALID_RECEIPT,
		RECEIPT_FOR_OTHER_ACCOUNT,
		PURCHASE_PENDING,
	}

	/// <summary>A product on sale as the game server lists it.</summary>
	public class ProductInfoBase
	{
		public string productID;
		public int addCp;
	}

	// The methods InAppPurchase calls by name (SendMessage) on this game object.
	private const string CB_SETUP_FINISHED = "OnIapSetupFinished";
	private const string CB_SETUP_FAILED = "OnIapSetupFailed";
	private const string CB_UPDATE_PRODUCT_LIST = "OnIapUpdateProductList";
	private const string CB_PURCHASE_SUCCESS = "OnIapPurchaseSuccess";
	private const string CB_PURCHASE_FAILURE = "OnIapPurchaseFailure";

	public eState state { get; private set; }

	private bool m_created = false;
	private bool m_setupFailed = false;
	private List<string> m_productIDs = new List<string>();	// products already given to InAppPurchase

	protected override void OnSingletonDestroy()
	{
		base.OnSingletonDestroy();
		destroy_store();
	}

	/// <summary>The store is set up and its purchases are known.</summary>
	public bool IsPrepared()
	{
		return state >= eState.INITIALIZED;
	}

	public bool IsSetupFailed()
	{
		return m_setupFailed;
	}

	/// <summary>
	/// Sets the store up, once: the store's answer comes on a later frame, and its purchases are
	/// read next; then the state is INITIALIZED.
	/// </summary>
	public void StartInitialize()
	{
		if (state != eState.NOT_INITIALIZED)
		{
			return;
		}
		m_setupFailed = false;
		state = eState.INITIALIZING;
		OnInitializeStarted();

		InAppPurchase.InitInfo info = new InAppPurchase.InitInfo();
		info.gameObjectName = gameObject.name;
		info.cbSetupFinished = CB_SETUP_FINISHED;
		info.cbSetupFailed = CB_SETUP_FAILED;
		info.cbUpdateProductList = CB_UPDATE_PRODUCT_LIST;
		info.cbPurchaseSuccess = CB_PURCHASE_SUCCESS;
		info.cbPurchaseFailure = CB_PURCHASE_FAILURE;
		m_productIDs.Clear();	// Create forgets the products it was given
		// Create subscribes to the store's events for the whole process: a subscription that an
		// earlier control left (one that went without its OnDestroy) is dropped first, so that each
		// answer of the store comes once.
		InAppPurchase.Destroy();
		m_created = true;
		InAppPurchase.Create(info);
	}

	/// <summary>
	/// After a failed setup: sets the store up again, and so reads its purchases and products.
	/// </summary>
	public void RequestProductsDataExternal()
	{
		if (m_setupFailed)
		{
			StartInitialize();
		}
	}

	/// <summary>The store's data of a product; info.valid is false when the store does not list it.</summary>
	public bool GetProductInfo(ref InAppPurchase.ProductInfo info, string productID)
	{
		return InAppPurchase.GetProductInfo(productID, ref info);
	}

	/// <summary>The store's purchases that are not finished (consumed) yet.</summary>
	public int GetLeftTransactionNum()
	{
		return (int)InAppPurchase.GetTransactionNum();
	}

	/// <summary>Buys a product; false when the purchase could not begin.</summary>
	public abstract bool SelectProduct(string productID);

	/// <summary>A purchase that SelectProduct began has not ended yet.</summary>
	public abstract bool IsWaitingForPurchase();

	/// <summary>Starts again on a store that is already set up (at a new login).</summary>
	public abstract void Restart();

	/// <summary>
	/// Asks the store for the data of these products (state LIST_UPDATING, then LIST_UPDATED). Before
	/// the store is ready the products are only kept: the store's first reading includes them.
	/// </summary>
	protected void UpdateProducts(ProductInfoBase[] products)
	{
		foreach (ProductInfoBase product in products)
		{
			if (!m_productIDs.Contains(product.productID))
			{
				m_productIDs.Add(product.productID);
				InAppPurchase.AddProductID(product.productID);
			}
		}
		if (state >= eState.INITIALIZED)
		{
			state = eState.LIST_UPDATING;
			InAppPurchase.RequestProductsData();
		}
	}

	// The setup has begun (the subclass asks for the list of products on sale).
	protected abstract void OnInitializeStarted();
	// The store is set up and its purchases are known.
	protected abstract void OnStoreReady();
	protected abstract void OnStoreSetupFailed(string message);
	// The store bought the purchase with this transaction id, or did not.
	protected abstract void OnStorePurchased(string transactionID);
	protected abstract void OnStorePurchaseFailed(string transactionID);

	private void destroy_store()
	{
		if (m_created)
		{
			m_created = false;
			InAppPurchase.Destroy();
		}
	}

	#region InAppPurchase messages
	private void OnIapSetupFinished(string dummy)
	{
		// The store's purchases come with the products' data.
		InAppPurchase.RequestProductsData();
	}

	private void OnIapSetupFailed(string message)
	{
		m_setupFailed = true;
		state = eState.NOT_INITIALIZED;
		destroy_store();
		OnStoreSetupFailed(message);
	}

	private void OnIapUpdateProductList(string data)
	{
		InAppPurchase.UpdateProductList(data);
		if (state == eState.INITIALIZING)
		{
			state = eState.INITIALIZED;
			OnStoreReady();
		}
		else if (state == eState.LIST_UPDATING)
		{
			state = eState.LIST_UPDATED;
		}
	}

	private void OnIapPurchaseSuccess(string transactionID)
	{
		OnStorePurchased(transactionID);
	}

	private void OnIapPurchaseFailure(string transactionID)
	{
		OnStorePurchaseFailed(transactionID);
	}
	#endregion
}
