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
}
