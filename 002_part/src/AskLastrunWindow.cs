/// <summary>
/// The run's first paid revive (Relife20); a paid revive counts in InGameManager.lastRunCount,
/// which leads the next end to AskLastRunWindows.
/// </summary>
public class AskLastrunWindow : PopupWindow
{
	public static AskLastrunWindow Instance = null;

	void Awake()
	{
		Instance = this;
	}

	void Ok()
	{
		SRPayManager.Instance.StartPay(SRPayManager.PayType.Relife20, SRPayManager.UseType.LastRun20, Paid);
	}

	protected void Paid()
	{
		Hide();
		InGameManager.Self.addLastRunCount();
		NetConn.Request(new LastRunReq(), null, null, false);
		Character.Self.Resurrection();
	}

	void Cancel()
	{
		Hide();
		InGameManager.Self.ShowResultWindow(true);
	}
}
