using System;

/// <summary>
/// An in-app purchase that failed, handed to the purchase error delegate with the cause: the store
/// could not be set up, the player or the store stopped the purchase, or the server refused or
/// could not be reached.
/// </summary>
public class InAppPurchaseException : Exception
{
	public enum InAppPurchaseExceptionCause
	{
		SDK_SETUP_FAILED,			// the store could not be set up
		ABORTED,					// the purchase was stopped (cancelled in the store, or refused before it)
		DEFERRED,					// the store holds the purchase until someone approves it
		OTHER,
		TO_PURCHASE_SYSTEM_FAILURE,	// the store purchase could not be begun
		PURCHASE_SERVER_RESPONSE,	// the server did not start the purchase
	}

	public InAppPurchaseExceptionCause Cause { get; private set; }

	public InAppPurchaseException(InAppPurchaseExceptionCause cause, string message) : base(message)
	{
		Cause = cause;
	}
}
