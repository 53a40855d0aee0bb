// Stand-in for OnePF.OpenIABEventManager (OpenIAB): the object that turns the store's answers into
// static events. The stand-in store posts its answers here; the manager makes its own resident
// object when first needed and raises them on its next Update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
	public class OpenIABEventManager : MonoBehaviour
	{
		public static event Action billingSupportedEvent;
#pragma warning disable CS0067 // The stand-in store always supports billing, so this is never raised.
		public static event Action<string> billingNotSupportedEvent;
#pragma warning restore CS0067
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;
		public static event Action<Purchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		private static OpenIABEventManager instance;

		// Answers go with the object: a fresh world starts with none pending.
		private readonly Queue<Action> pending = new Queue<Action>();

		internal static void Post(Action answer)
		{
			if (instance == null)
			{
				var gameObject = new GameObject("OpenIABEventManager");
				DontDestroyOnLoad(gameObject);
				instance = gameObject.AddComponent<OpenIABEventManager>();
			}
			instance.pending.Enqueue(answer);
		}

		private void Update()
		{
			int count = pending.Count;
			for (int i = 0; i < count; i++)
			{
				pending.Dequeue()();
			}
		}

		internal static void RaiseBillingSupported()
		{
			billingSupportedEvent?.Invoke();
		}

		internal static void RaiseQueryInventorySucceeded(Inventory inventory)
		{
			queryInventorySucceededEvent?.Invoke(inventory);
		}

		internal static void RaiseQueryInventoryFailed(string error)
		{
			queryInventoryFailedEvent?.Invoke(error);
		}

		internal static void RaisePurchaseSucceeded(Purchase purchase)
		{
			purchaseSucceededEvent?.Invoke(purchase);
		}

		internal static void RaisePurchaseFailed(int errorCode, string errorMessage)
		{
			purchaseFailedEvent?.Invoke(errorCode, errorMessage);
		}

		internal static void RaiseConsumePurchaseSucceeded(Purchase purchase)
		{
			consumePurchaseSucceededEvent?.Invoke(purchase);
		}

		internal static void RaiseConsumePurchaseFailed(string error)
		{
			consumePurchaseFailedEvent?.Invoke(error);
		}
	}
}
