/// <summary>
/// The purchase setup sequence that waits to be asked: the login asks at every login. The first
/// request lets it set the store up; each later one runs it again from its first state, so the
/// store is started again (InAppPurchaseControl.Restart) and its unfinished purchases are completed
/// again under the account just logged in.
/// </summary>
public class InAppPurchaseInitSequenceTrois : InAppPurchaseInitSequence
{
	private bool m_initializeRequested = false;

	public void RequestInitialize()
	{
		m_initializeRequested = true;
		IsPurchaseReady = false;
		if (m_Mode != null)
		{
			// Start has run: begin again from the first state.
			Start();
		}
	}

	protected override bool IsReadyToInitialize()
	{
		return m_initializeRequested;
	}
}
