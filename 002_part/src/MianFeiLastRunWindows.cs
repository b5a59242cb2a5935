/// <summary>
/// The free revive, offered once a run while the day's count (NetLocalDB.FuHuo[1]) is under 2;
/// the day is already written by InGameManager.ShowResultWindow.
/// </summary>
public class MianFeiLastRunWindows : PopupWindow
{
	public static MianFeiLastRunWindows Instance = null;

	void Awake()
	{
		Instance = this;
	}

	void Ok()
	{
		Hide();
		InGameManager.MianfeiFuHuo = false;
		NetModuleLocal.db.FuHuo[1] = (int.Parse(NetModuleLocal.db.FuHuo[1]) + 1).ToString();
		NetModuleLocal.db.Save();
		Character.Self.Resurrection();
	}

	void Cancel()
	{
		Hide();
		InGameManager.MianfeiFuHuo = false;
		InGameManager.Self.ShowResultWindow(true);
	}
}
