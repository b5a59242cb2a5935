public class DelGameFriendSendWindow : PopupWindow
{
	public static DelGameFriendSendWindow Self = null;

	void Awake()
	{
		Self = this;
	}

	public void Show(LBSlot info)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
