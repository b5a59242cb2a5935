public class DiscountStoreWindow : PopupWindow
{
	public static DiscountStoreWindow Self = null;

	void Awake()
	{
		Self = this;
	}

	public void Show(int level)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
