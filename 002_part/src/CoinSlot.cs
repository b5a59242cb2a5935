using UnityEngine;

/// <summary>
/// A pack of the shop: a SHOP row, its name and price.
/// </summary>
public class CoinSlot : MonoBehaviour
{
	UILabel mName;
	UILabel mCost;
	SysTable.SHOP mData;

	void Awake()
	{
		mName = transform.FindChild("Name").GetComponent<UILabel>();
		mCost = transform.FindChild("SelectButton/Text").GetComponent<UILabel>();
	}

	public void SetData(int sid)
	{
		mData = SysTable.Get<SysTable.SHOP>(sid);
		mName.text = mData.Name;
		mCost.text = string.Format("{0:N0}", mData.Price);
	}

	// The packs are paid in diamonds.
	void Buy()
	{
		if (mData.Price > Account.Instance.Cash)
		{
			MessageWindow.Self.Show("通知", StringTable.Get(349), OutGameManager.Instance.gameObject, "GoGemShop", -50.0f, "button_font_buy");
			return;
		}
		NetReqWindow.Request(new BuyProductReq() { Sid = mData.ID }, NetReqWindow.Self.OnBuyProduct);
	}
}
