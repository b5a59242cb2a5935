public class BuyAbWindow : PopupWindow
{
	public static BuyAbWindow Self = null;
	public UISprite mBuyItemIcon;
	public UILabel mBuyItemName;
	public UILabel mBuyItemCost;
	public UILabel mOldLevel;
	public UILabel mNewLevel;
	public UILabel mOldDesc;
	public UILabel mNewDesc;

	void Awake()
	{
		Self = this;
	}

	public void BuyBtnEnable(bool enable)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void OneKeyFullButton(bool show)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
