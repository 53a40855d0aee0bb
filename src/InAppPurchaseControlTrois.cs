using System;
using System.Collections.Generic;

/// <summary>
/// Purchases in three steps with the game server: the server starts the purchase (StartPurchase;
/// it gives the store product and the transaction id, and may need a parent's consent or refuse),
/// the store buys it under that transaction id, and the server completes it with the store's
/// receipt (CompletePurchase), checking the receipt and crediting the purchase. Only a completed
/// purchase is finished (consumed) in the store; one that the server did not complete stays in the
/// store and is sent again. The store's purchases left unfinished are completed when the store is
/// ready and at every Restart, before a new purchase may begin. The server requests are the
/// subclass's; failures reach the game through SetupFailedCallback, PurchaseAbortedCallback and the
/// requests' own error handling.
/// </summary>
public abstract class InAppPurchaseControlTrois : InAppPurchaseControl
{
	/// <summary>The store could not be set up.</summary>
	public event Action<string> SetupFailedCallback;

	/// <summary>
	/// A purchase that ended before the server could complete it: refused before the store
	/// (REJECTED, with no transaction), or stopped in the store (ABORTED). A server start request that
	/// failed (FAILURE) is reported by that request's error handling, not here.
	/// </summary>
	public event Action<InAppPurchase.TransactionInfo?, PURCHASE_START_RESULT> PurchaseAbortedCallback;

	/// <summary>
	/// The purchase being made or completed: its transaction id and product once the server has
	/// started it, with the store's order id and receipt once the store has bought it.
	/// </summary>
	public InAppPurchase.TransactionInfo? CurrentTransactionInfo { get; private set; }

	/// <summary>
	/// Asks for the products on sale: successCallback gets them, with true when the store's data of
	/// them should be read.
	/// </summary>
	public abstract bool FetchProductList(Action<ProductInfoBase[], bool> successCallback, Action failureCallback);

	/// <summary>
	/// Starts a purchase on the server. successCallback(store product, transaction id) buys it in the
	/// store and says whether that began; failureCallback tells why the purchase does not begin.
	/// </summary>
	public abstract bool StartPurchase(string productID,
		Func<string, string, bool> successCallback,
		Action<PURCHASE_START_RESULT> failureCallback);

	/// <summary>
	/// Sends the store's receipt to the server, which checks it and credits the purchase.
	/// </summary>
	public abstract bool CompletePurchase(string transactionID, string orderID,
		string productID, string receiptEncoded, bool isLeftoverTransaction,
		Action successCallback,
		Action<PURCHASE_COMPLETE_RESULT> failureCallback);

	private bool m_purchasing = false;			// from SelectProduct until the purchase ends
	private string m_purchaseTransactionID = null;
	private bool m_leftoverRound = false;		// unfinished store purchases are being completed
	private bool m_completingLeftover = false;
	private HashSet<string> m_triedLeftovers = new HashSet<string>();	// sent in this round
	private HashSet<string> m_finished = new HashSet<string>();		// completed; the store's consume may still be on its way

	public override bool SelectProduct(string productID)
	{
		if (!IsPrepared() || m_purchasing || m_leftoverRound)
		{
			return false;
		}
		m_purchasing = true;
		m_purchaseTransactionID = null;
		CurrentTransactionInfo = null;
		if (!StartPurchase(productID, this.buy_in_store, this.on_start_failed))
		{
			m_purchasing = false;
			return false;
		}
		return true;
	}

	public override bool IsWaitingForPurchase()
	{
		return m_purchasing;
	}

	public override void Restart()
	{
		if (IsPrepared())
		{
			begin_leftover_round();
		}
	}

	protected override void OnInitializeStarted()
	{
		FetchProductList(this.on_product_list, this.on_product_list_failed);
	}

	protected override void OnStoreReady()
	{
		begin_leftover_round();
	}

	protected override void OnStoreSetupFailed(string message)
	{
		if (SetupFailedCallback != null)
		{
			SetupFailedCallback(message);
		}
	}

	protected override void OnStorePurchased(string transactionID)
	{
		if (!m_purchasing || transactionID != m_purchaseTransactionID)
		{
			// Nobody waits for it: it is completed with the unfinished ones.
			begin_leftover_round();
			return;
		}
		InAppPurchase.TransactionInfo info = new InAppPurchase.TransactionInfo();
		if (!InAppPurchase.GetTransactionInfo(transactionID, ref info))
		{
			m_purchasing = false;
			return;
		}
		CurrentTransactionInfo = info;
		if (!CompletePurchase(info.transactionID, info.orderID, info.productID, info.receipt, false,
			() => { finish(transactionID); m_purchasing = false; },
			(PURCHASE_COMPLETE_RESULT result) => { m_purchasing = false; }))
		{
			m_purchasing = false;
		}
	}

	protected override void OnStorePurchaseFailed(string transactionID)
	{
		if (!m_purchasing)
		{
			return;
		}
		m_purchasing = false;
		if (PurchaseAbortedCallback != null)
		{
			PurchaseAbortedCallback(CurrentTransactionInfo, PURCHASE_START_RESULT.ABORTED);
		}
	}

	private void Update()
	{
		if (m_leftoverRound && !m_purchasing && !m_completingLeftover && IsPrepared())
		{
			complete_next_leftover();
		}
	}

	private void on_product_list(ProductInfoBase[] products, bool readStoreData)
	{
		if (readStoreData && products != null)
		{
			UpdateProducts(products);
		}
	}

	private void on_product_list_failed()
	{
		// The store's data stays as it was; the shop reports the failure.
	}

	// The server started the purchase: the store buys it under the server's transaction id.
	private bool buy_in_store(string productID, string transactionID)
	{
		m_purchaseTransactionID = transactionID;
		InAppPurchase.TransactionInfo info = new InAppPurchase.TransactionInfo();
		info.clear();
		info.transactionID = transactionID;
		info.productID = productID;
		CurrentTransactionInfo = info;
		if (!InAppPurchase.SelectProduct(productID, transactionID))
		{
			m_purchasing = false;
			return false;
		}
		return true;
	}

	private void on_start_failed(PURCHASE_START_RESULT result)
	{
		m_purchasing = false;
		if (result != PURCHASE_START_RESULT.FAILURE && PurchaseAbortedCallback != null)
		{
			PurchaseAbortedCallback(null, result);
		}
	}

	private void begin_leftover_round()
	{
		m_triedLeftovers.Clear();
		m_leftoverRound = true;
	}

	// Sends the next unfinished store purchase not yet sent in this round; the round ends when
	// each has been sent once.
	private void complete_next_leftover()
	{
		int num = GetLeftTransactionNum();
		for (int i = 0; i < num; i++)
		{
			string transactionID = InAppPurchase.GetTransactionID(i);
			if (m_finished.Contains(transactionID) || !m_triedLeftovers.Add(transactionID))
			{
				continue;
			}
			InAppPurchase.TransactionInfo info = new InAppPurchase.TransactionInfo();
			if (!InAppPurchase.GetTransactionInfo(transactionID, ref info))
			{
				continue;
			}
			CurrentTransactionInfo = info;
			m_completingLeftover = true;
			if (!CompletePurchase(info.transactionID, info.orderID, info.productID, info.receipt, true,
				() => { finish(transactionID); m_completingLeftover = false; },
				(PURCHASE_COMPLETE_RESULT result) => { m_completingLeftover = false; }))
			{
				m_completingLeftover = false;
			}
			return;
		}
		m_leftoverRound = false;
	}

	// The server completed (credited) the purchase: it is consumed in the store.
	private void finish(string transactionID)
	{
		m_finished.Add(transactionID);
		InAppPurchase.FinishTransaction(transactionID);
	}
}
