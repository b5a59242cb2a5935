/*
 * SetDatas rebuilds the shared sorted partner list, finds and caches the table once, adds slot
 * instances until there is one per partner, then gives each slot its entry. Show and Hide use the
 * cached table, so SetDatas must run first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An entry of the candymon book: every partner of the table, in id order, owned ones shown as
/// owned. SetDatas fills the book's table with one slot a partner; the table is shown only with
/// the book.
/// </summary>
public class CandymonBookSlot : MonoBehaviour
{
	public static List<SysTable.PARTNER> mDatas = new List<SysTable.PARTNER>();
	static List<CandymonBookSlot> mSlots = new List<CandymonBookSlot>();
	static GameObject mTable;

	UILabel mName;
	UISprite mClass;
	GameObject mLock;
	GameObject mModel;
	SysTable.PARTNER mData;

	void Awake()
	{
		mName = transform.FindChild("Name").GetComponent<UILabel>();
		mClass = transform.FindChild("Class").GetComponent<UISprite>();
		mLock = transform.FindChild("Lock").gameObject;
	}

	void OnDestroy()
	{
		mSlots.Remove(this);
	}

	public static void SetDatas()
	{
		mDatas.Clear();
		mDatas.AddRange(SysTable.Datas<SysTable.PARTNER>().Values);
		// Subtracting ids sorts partners in ascending id order.
		mDatas.Sort((a, b) => a.ID - b.ID);

		if (mTable == null)
		{
			mTable = GameObject.Find("ListRoot/CandymonBookList/Anchor/Offset");
		}
		Object prefab = Resources.Load("UI/CandymonBookSlot");
		// Existing slots are reused; the slot count only grows.
		for (int i = mSlots.Count; i < mDatas.Count; ++i)
		{
			GameObject go = Instantiate(prefab) as GameObject;
			go.transform.parent = mTable.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			mSlots.Add(go.GetComponent<CandymonBookSlot>());
		}
		for (int i = 0; i < mSlots.Count; ++i)
		{
			// Slots beyond the partner count get null and are hidden.
			mSlots[i].SetData(i < mDatas.Count ? mDatas[i] : null);
		}
	}

	public static void Show()
	{
		mTable.SetActive(true);
	}

	public static void Hide()
	{
		mTable.SetActive(false);
	}

	void SetData(SysTable.PARTNER data)
	{
		gameObject.SetActive(data != null);
		if (data == null)
		{
			return;
		}
		// The model is rebuilt only when the slot's partner changes; name, icon and lock refresh
		// on every call.
		if (mData != data)
		{
			mData = data;
			if (mModel != null)
			{
				Destroy(mModel);
			}
			mModel = Helper.CreateCandymonModel(mData.ModelName);
			// Reparenting keeps world scale, so the model's own local scale is saved and put back
			// afterwards.
			Vector3 scale = mModel.transform.localScale;
			mModel.transform.parent = transform;
			mModel.transform.localPosition = new Vector3(0f, 10f, -10f);
			mModel.transform.localScale = scale;
		}
		mName.text = mData.Name;
		mClass.spriteName = Helper.GetClassIconName(mData.PartnerClass);
		// The lock shows for a partner at level 0 on the account.
		mLock.SetActive(Account.Instance.GetPartnerLv(mData.ID) == 0);
	}
}
