/*
 * Item purchase popup. Awake records the instance in Self and finds its icon, background, name,
 * description, cost, count and two buttons by child path. Callers fill the public parts, and
 * SetBuy re-enables both buttons, which BuyBtnEnable and CancelBtnEnable can switch off one at a
 * time.
 */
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
	UIButton mBuyButton;
	UIButton mCancelButton;

	void Awake()
	{
		Self = this;
		Transform tm = transform;
		mBuyItemIcon = tm.FindChild("Icon").GetComponent<UISprite>();
		mBuyItemIconBg = tm.FindChild("IconBg").GetComponent<UISprite>();
		mBuyItemName = tm.FindChild("Name").GetComponent<UILabel>();
		mBuyItemDesc = tm.FindChild("Desc").GetComponent<UILabel>();
		mBuyItemCost = tm.FindChild("BuyButton/Text").GetComponent<UILabel>();
		mCountRoot = tm.FindChild("Count").gameObject;
		mCountText = tm.FindChild("Count/Count").GetComponent<UILabel>();
		mBuyButton = tm.FindChild("BuyButton").GetComponent<UIButton>();
		mCancelButton = tm.FindChild("CloseButton").GetComponent<UIButton>();
	}

	/// <summary>
	/// Opens the window ready to buy: both buttons take taps again.
	/// </summary>
	public void SetBuy()
	{
		// Either button may have been switched off earlier through the methods below, so both are
		// turned back on together.
		BuyBtnEnable(true);
		CancelBtnEnable(true);
	}

	public void BuyBtnEnable(bool enable)
	{
		mBuyButton.isEnabled = enable;
	}

	public void CancelBtnEnable(bool enable)
	{
		mCancelButton.isEnabled = enable;
	}
}
