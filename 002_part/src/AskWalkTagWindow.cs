/// <summary>
/// At the run's end while the walk-tag item is held unused: the walk-tag character can take over
/// the run, or the run ends.
/// </summary>
public class AskWalkTagWindow : PopupWindow
{
	public static AskWalkTagWindow Instance = null;
	public static bool Isaskwalktag;

	void Awake()
	{
		Instance = this;
	}

	void Ok()
	{
		Hide();
		Isaskwalktag = false;
		InGameManager.Self.UseWalkingTag();
	}

	void Cancel()
	{
		Hide();
		InGameManager.Self.ShowResultWindow(true);
	}
}
