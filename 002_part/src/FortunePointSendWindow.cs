public class FortunePointSendWindow : PopupWindow
{
	public static FortunePointSendWindow Self = null;

	void Awake()
	{
		Self = this;
	}

	public void Show(LBSlot info)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
