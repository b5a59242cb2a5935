using UnityEngine;
using System.Collections.Generic;

public class CandyLifeShop : PopupWindow
{
	public static CandyLifeShop Self = null;
	List<EnegyCandySlot> mEnegyCandySlots;

	// Use this for initialization
	void Start () {
		base.Start ();
	}
	void Awake()
	{
		Self = this;
	}
	public override void Show()
	{

		// Looked up by the bare name "Offset", so the first active object with that name gets the
		// grid, added at the first show and reused after.
		GameObject offset = GameObject.Find("Offset");
		UIGrid Grid = offset.GetComponent<UIGrid>();
		if (Grid == null)
			Grid = offset.AddComponent<UIGrid>();
		Object obj = Resources.Load ("UI/EnegyCandySlot");		
		// Each Show rebuilds the list: old slots are destroyed right away so reopening does not
		// stack copies.
		if (mEnegyCandySlots != null) {
			for (int i=0; i<mEnegyCandySlots.Count; i++) {
				Object.DestroyImmediate (mEnegyCandySlots [i].gameObject);
			}
			mEnegyCandySlots.Clear ();
		} else 
			mEnegyCandySlots = new List<EnegyCandySlot> ();


		Dictionary<int, SysTable.SHOP> enegycandy = SysTable.Datas<SysTable.SHOP> ();
		foreach (KeyValuePair<int, SysTable.SHOP> item in enegycandy) {
			// Only ENEGYCANDY rows become slots.
			if (item.Value.ShopType == SysTable.SHOP.SHOP_TYPE.ENEGYCANDY) {
				GameObject go = Instantiate (obj) as GameObject;
				go.transform.parent = Grid.transform;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero;
				EnegyCandySlot slot = go.GetComponent<EnegyCandySlot> ();
				slot.SetData (item.Key);
				mEnegyCandySlots.Add (slot);
			}
		}
		// The base show runs after the slots are filled.
		base.Show();
	}

	/// <summary>
	/// The tracking event fires on every Hide, before the base class hides the popup.
	/// </summary>
	public override void Hide()
	{
		//埋点
		ATMSdk.Instance.onEvent("click_14"); 
		base.Hide();
	}
	private void GetBtn()
	{
	}
}
