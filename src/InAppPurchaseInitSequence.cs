/*
 * Runs in-app purchase setup as a per-frame state machine on a singleton component. It starts or
 * restarts InAppPurchaseControl, waits for it to be prepared, and then waits until no transactions
 * are left before raising IsPurchaseReady. On setup failure it raises IsSetupFailed and waits for
 * SetupRetryRequest before asking for the product data again.
 */
using TALVORA.Common;
using UnityEngine;

public class InAppPurchaseInitSequence : Singleton<InAppPurchaseInitSequence>
{
    enum State
    {
        None,
        Init,
        WaitInit,
		CheckUnprocessedTransaction,
        SetupFailed,
    }

    public bool IsPurchaseReady { get; set; }
    public bool IsSetupFailed { get; private set; }
    public bool SetupRetryRequest { get; set; }

    protected Mode m_Mode;

    protected void Start()
    {
        // Each State value has a matching _Proc method below, m_Mode.set switches between them,
        // and Update calls m_Mode.proc every frame.
        m_Mode = Mode.create<State>(this);
        m_Mode.set(State.Init);
        m_Mode.enabledChangeStateLog = true;
    }

    private void Update()
    {
        m_Mode.proc();
    }

    /// <summary>
    /// Subclasses can override this to hold the sequence in Init; the base version always allows
    /// it.
    /// </summary>
    protected virtual bool IsReadyToInitialize()
    {
        return true;
    }

    protected override void OnSingletonAwake()
    {
        IsPurchaseReady = false;
        IsSetupFailed = false;
        SetupRetryRequest = false;
    }

    protected override void OnSingletonDestroy()
    { }

    private void SendCompleteFadein()
    { }

    private void SendCompleteConnect()
    { }

    private void SendCompleteAssetBundle()
    { }

    private void SendCompleteFadeout()
    { }

    private void SendMessageBack()
    { }

    
    private void Init_Proc()
    {
        if (IsReadyToInitialize() == false)
        {
            return;
        }

        // A control that is already prepared is only restarted, and the sequence skips WaitInit.
        if (InAppPurchaseControl.Instance.IsPrepared())
        {
            InAppPurchaseControl.Instance.Restart();
            m_Mode.set(State.CheckUnprocessedTransaction);
        }
        else
        {
            InAppPurchaseControl.Instance.StartInitialize();
            m_Mode.set(State.WaitInit);
        }
    }

    private void WaitInit_Proc()
    {
        if (InAppPurchaseControl.Instance.IsPrepared() == true)
        {
            m_Mode.set(State.CheckUnprocessedTransaction);
        }
        else if (InAppPurchaseControl.Instance.IsSetupFailed() == true)
        {
            IsSetupFailed = true;
            m_Mode.set(State.SetupFailed);
        }
    }

	private void CheckUnprocessedTransaction_Proc()
	{
		// Stays in this state every frame while any transaction remains; moving to None then
		// leaves the machine idle.
		if (InAppPurchaseControl.Instance.GetLeftTransactionNum() <= 0)
		{
			IsPurchaseReady = true;
			m_Mode.set(State.None);
		}
	}

    private void SetupFailed_Proc()
    {
        // SetupRetryRequest is not cleared here, so if the retry also fails, the next SetupFailed
        // frame retries again at once.
        if (SetupRetryRequest == true)
        {
            IsSetupFailed = false;
            InAppPurchaseControl.Instance.RequestProductsDataExternal();

            m_Mode.set(State.WaitInit);
        }
    }
}
