/// <summary>
/// At the run's end when a walk-tag character is chosen but no walk-tag item is held: 20 diamonds
/// bought come with the walk-tag run, or the run ends.
/// </summary>
public class AskWalktagWindows : PopupWindow
{
	public static AskWalktagWindows Instance = null;
	public static bool IsShowfuhuo;

	void Awake()
	{
		Instance = this;
	}

	void Ok()
	{
		SRPayManager.Instance.StartPay(SRPayManager.PayType.gem20, SRPayManager.UseType.WalkRun20, Paid);
	}

	void Paid()
	{
		Hide();
		InGameManager.Self.UseWalkingTag();
	}

	void Cancel()
	{
		Hide();
		InGameManager.Self.ShowResultWindow(true);
	}
}
