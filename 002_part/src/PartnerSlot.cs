using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A slot of the candymon shop list: owned partners and those on sale. Its five scene slots show
/// the shared list as the character shop's do.
/// </summary>
public class PartnerSlot : MonoBehaviour
{
	// The class letters from the lowest grade to the highest.
	const string CLASSES = "dcbasr";

	public static List<PartnerSlotData> mDatas = new List<PartnerSlotData>();
	static List<PartnerSlot> mSlots = new List<PartnerSlot>();

	UILabel mName;
	UILabel mLevel;
	UISprite mClass;
	GameObject mInfo;
	GameObject mSelectButton;
	GameObject mSelectedButton;
	GameObject mLevelUpButton;
	UILabel mLevelUpCost;
	GameObject mModel;
	tk2dSpineAnimation mAnimation;
	Transform mDraggableCamera;
	SysTable.PARTNER mData;
	int mIndex;

	void Awake()
	{
		Transform tm = transform;
		mIndex = int.Parse(name);
		mName = tm.FindChild("Name").GetComponent<UILabel>();
		mClass = tm.FindChild("Class").GetComponent<UISprite>();
		mInfo = tm.FindChild("Info").gameObject;
		mLevel = tm.FindChild("Info/Level").GetComponent<UILabel>();
		mSelectButton = tm.FindChild("Info/SelectButton").gameObject;
		mSelectedButton = tm.FindChild("Info/SelectedButton").gameObject;
		mLevelUpButton = tm.FindChild("Info/LevelUpButton").gameObject;
		mLevelUpCost = tm.FindChild("Info/LevelUpButton/Text").GetComponent<UILabel>();
		mDraggableCamera = tm.parent.parent.parent.FindChild("View Camera");
	}

	void Start()
	{
		mSlots.Add(this);
		enabled = false;
		Reset();
	}

	void OnDestroy()
	{
		mSlots.Remove(this);
	}

	void Update()
	{
		mIndex = CharacterSlot.ScrollIndex(mIndex, mDatas.Count, mDraggableCamera.localPosition.x - transform.localPosition.x);
		Reset();
	}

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

	public static void ResetSlots()
	{
		for (int i = 0; i < mSlots.Count; ++i)
		{
			mSlots[i].Reset();
		}
	}

	public static void Show()
	{
		Enable(true);
	}

	public static void Hide()
	{
		Enable(false);
	}

	static void Enable(bool enable)
	{
		for (int i = 0; i < mSlots.Count; ++i)
		{
			mSlots[i].enabled = enable;
			if (mSlots[i].mAnimation != null)
			{
				mSlots[i].mAnimation.enabled = enable;
			}
		}
	}

	void Reset()
	{
		gameObject.SetActive(mIndex < mDatas.Count);
		if (mIndex >= mDatas.Count)
		{
			return;
		}
		transform.localPosition = new Vector3(mIndex * CharacterSlot.WIDTH, 0f, 0f);
		SysTable.PARTNER data = mDatas[mIndex].DATA;
		if (mData != data)
		{
			mData = data;
			if (mModel != null)
			{
				Destroy(mModel);
			}
			mModel = Helper.CreateCandymonModel(mData.ModelName);
			mAnimation = mModel.GetComponent<tk2dSpineAnimation>();
			mAnimation.enabled = enabled;
			Vector3 scale = mModel.transform.localScale;
			mModel.transform.parent = transform;
			mModel.transform.localPosition = new Vector3(0f, -27.0f, -10.0f);
			mModel.transform.localScale = scale;
		}
		mName.text = mData.Name;
		mClass.spriteName = Helper.GetClassIconName(mData.PartnerClass);
		int level = Account.Instance.GetPartnerLv(mData.ID);
		mInfo.SetActive(level > 0);
		mLevel.text = level.ToString();
		bool selected = Account.Instance.SelectPartner.Data.ID == mData.ID;
		mSelectButton.SetActive(!selected);
		mSelectedButton.SetActive(selected);
		// P_upcostLv[i] is the cost from level i
		int[] costs = SysTable.Get<SysTable.PARTNERSKILL>(mData.Skill).P_upcostLv;
		mLevelUpButton.SetActive(level > 0 && level < costs.Length);
		mLevelUpCost.text = string.Format("{0:N0}", costs[Mathf.Min(level, costs.Length - 1)]);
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
