/*
 * Builds the energy candy slots once, when the window starts. It destroys any slots already
 * tracked, creates one slot under the grid for each SHOP table row of type ENEGYCANDY, and then
 * asks the grid to lay them out. Show and Hide only call the base window.
 */
using UnityEngine;
using System.Collections.Generic;

public class CandylifeshopWindow : PopupWindow
{
	public static CandylifeshopWindow Self = null;

	List<EnegyCandySlot> mEnegyCandySlots;

	void Start () {
		UIGrid Grid = GameObject.Find("CandylifeshopWindow/Offset").GetComponent<UIGrid>();

		Object obj = Resources.Load("UI/EnegyCandySlot");

		if (mEnegyCandySlots != null)
		{
			for(int i=0; i<mEnegyCandySlots.Count; i++)
			{
				Object.DestroyImmediate(mEnegyCandySlots[i].gameObject);
			}
			mEnegyCandySlots.Clear();
		}
		else mEnegyCandySlots = new List<EnegyCandySlot>();

		Dictionary<int, SysTable.SHOP> Candylifeshop = SysTable.Datas<SysTable.SHOP>();
		foreach(KeyValuePair<int, SysTable.SHOP> item in Candylifeshop) 
		{
			if (item.Value.ShopType == SysTable.SHOP.SHOP_TYPE.ENEGYCANDY)
			{
				GameObject go = Instantiate(obj) as GameObject;
				go.transform.parent = Grid.transform;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero;
				
				//记录能量糖信息
				EnegyCandySlot slot = go.GetComponent<EnegyCandySlot>();
				slot.SetData(item.Key);
				
				//加入到容器中统一管理
				mEnegyCandySlots.Add(slot);
			}
		}
		// Each slot was placed at local position zero, so this flag makes the grid spread them out
		// on its next update.
		Grid.repositionNow = true;

		base.Start ();
	}
	void Awake()
	{
		Self = this;
	}
	public override void Show()
	{
		base.Show();
	}
	
	public override void Hide()
	{
		base.Hide();
	}
	private void GetBtn()
	{
	}
}
