/// <summary>
/// The run's last paid revive (Relife60), after a first one; SRPayManager clears
/// InGameManager.lastRunCount when it is paid, so the next end shows the result.
/// </summary>
public class AskLastRunWindows : AskLastrunWindow
{
	public static new AskLastRunWindows Instance = null;

	void Awake()
	{
		Instance = this;
	}

	void Ok()
	{
		SRPayManager.Instance.StartPay(SRPayManager.PayType.Relife60, SRPayManager.UseType.LastRun60, Paid);
	}

	void Cancel()
	{
		Hide();
		InGameManager.Self.resetLastRunCount();
		InGameManager.Self.ShowResultWindow(true);
	}
}
