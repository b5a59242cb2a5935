public class FortuneAskWindow : PopupWindow
{
	public static FortuneAskWindow Self = null;

	void Awake()
	{
		Self = this;
	}

	public void Pick()
	{
		throw new System.NotImplementedException("skeleton");
	}
}
