public class CandySendWindow : PopupWindow
{
	public static CandySendWindow Self = null;

	void Awake()
	{
		Self = this;
	}

	public void Show(int uid, string name)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
