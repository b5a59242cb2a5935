public class WeeklyBestWindow : PopupWindow
{
	public static WeeklyBestWindow Self = null;

	void Awake()
	{
		Self = this;
	}

	public void Show(int score)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
