using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A slot of the candymon shop list: owned partners and those on sale; an owned one can be chosen
/// as the partner.
/// </summary>
public class PartnerSlot : ListSlot<PartnerSlot>
{
	// The class letters from the lowest grade to the highest.
	const string CLASSES = "dcbasr";

	public static List<PartnerSlotData> mDatas = new List<PartnerSlotData>();

	SysTable.PARTNER mData;

	public static void SetData(SysTable.PARTNER data, AHCandymonInfo info)
	{
		mDatas.Add(new PartnerSlotData() { DATA = data });
	}

	public static void ClearDatas()
	{
		mDatas.Clear();
	}

	/// <summary>
	/// Orders 0 owned first, 1 highest level first, 2 highest grade first, 3 by id; ties by id.
	/// </summary>
	public static void Sort(int sortOrder)
	{
		mDatas.Sort((a, b) => SortKey(b.DATA, sortOrder) != SortKey(a.DATA, sortOrder) ? SortKey(b.DATA, sortOrder) - SortKey(a.DATA, sortOrder) : a.DATA.ID - b.DATA.ID);
		ResetSlots();
	}

	static int SortKey(SysTable.PARTNER data, int sortOrder)
	{
		int level = Account.Instance.GetPartnerLv(data.ID);
		switch (sortOrder)
		{
			case 0:
				return level > 0 ? 1 : 0;
			case 1:
				return level;
			case 2:
				return CLASSES.IndexOf(data.PartnerClass);
		}
		return 0;
	}

	protected override int Count
	{
		get { return mDatas.Count; }
	}

	protected override void Refresh()
	{
		mData = mDatas[mIndex].DATA;
		// P_upcostLv[i] is the cost from level i
		SetView(mData.ModelName, mData.Name, mData.PartnerClass, Account.Instance.GetPartnerLv(mData.ID), Account.Instance.SelectPartner.Data.ID == mData.ID, SysTable.Get<SysTable.PARTNERSKILL>(mData.Skill).P_upcostLv);
	}

	protected override GameObject CreateModel(string modelName)
	{
		return Helper.CreateCandymonModel(modelName);
	}

	void LevelUpCandymon()
	{
		if (SysTable.Get<SysTable.PARTNERSKILL>(mData.Skill).P_upcostLv[Account.Instance.GetPartnerLv(mData.ID)] > Account.Instance.Coin)
		{
			MessageWindow.Self.Show("通知", StringTable.Get(348), OutGameManager.Instance.gameObject, "GoCoinShop", -50.0f, "button_font_buy");
			return;
		}
		NetReqWindow.Request(new LevelUpCandymonReq() { Sid = mData.ID }, NetReqWindow.Self.OnLevelUpCandymon);
	}

	void SelectCandymon()
	{
		Account.Instance.SelectPartner.SetPartner(mData.ID);
		AHPlayerPrefs.SetInt("SelectCandymonID", mData.ID);
		AHPlayerPrefs.Save();
		Account.Instance.SendCandymonID = true;
		ResetSlots();
	}
}
