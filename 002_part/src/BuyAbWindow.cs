/*
 * Ability-upgrade purchase popup. Awake stores the instance in Self and finds its icon, labels and
 * buttons by child path, so the prefab must keep those names. BuyBtnEnable and OneKeyFullButton
 * then let callers switch buying on or off and show or hide the second button.
 */
using UnityEngine;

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
	UIButton mBuyButton;
	GameObject mOneKeyFullButton;

	void Awake()
	{
		Self = this;
		Transform tm = transform;
		mBuyItemIcon = tm.FindChild("Icon").GetComponent<UISprite>();
		mBuyItemName = tm.FindChild("Name").GetComponent<UILabel>();
		mBuyItemCost = tm.FindChild("Button/Text").GetComponent<UILabel>();
		mOldLevel = tm.FindChild("OldLevel").GetComponent<UILabel>();
		mNewLevel = tm.FindChild("NewLevel").GetComponent<UILabel>();
		mOldDesc = tm.FindChild("OldDesc").GetComponent<UILabel>();
		mNewDesc = tm.FindChild("NewDesc").GetComponent<UILabel>();
		mBuyButton = tm.FindChild("Button").GetComponent<UIButton>();
		// the paid one-key upgrade (OutGameManager.HideShopItemBuyPopup)
		mOneKeyFullButton = tm.FindChild("Button1").gameObject;
	}

	public void BuyBtnEnable(bool enable)
	{
		mBuyButton.isEnabled = enable;
	}

	public void OneKeyFullButton(bool show)
	{
		// Hides or shows the whole Button1 object, while the buy button is only disabled.
		mOneKeyFullButton.SetActive(show);
	}
}
