using UnityEngine;

public class BuyWindow : PopupWindow
{
	public static BuyWindow Self = null;
	public UISprite mBuyItemIcon;
	public UISprite mBuyItemIconBg;
	public UILabel mBuyItemName;
	public UILabel mBuyItemDesc;
	public UILabel mBuyItemCost;
	public GameObject mCountRoot;
	public UILabel mCountText;

	void Awake()
	{
		Self = this;
	}

	public void SetBuy()
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void BuyBtnEnable(bool enable)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void CancelBtnEnable(bool enable)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
