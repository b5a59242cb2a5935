using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A slot of the character shop list. As the walk-tag list does, the list shares one static data
/// list; the scene's five slots, named by their first index, show every fifth entry from it and move
/// on in steps of five as the list camera drags.
/// </summary>
public class CharacterSlot : MonoBehaviour
{
	public const float WIDTH = 208f;

	public static List<SysTable.CHARACTER> mDatas = new List<SysTable.CHARACTER>();
	public static int IndexOffset;
	static List<CharacterSlot> mSlots = new List<CharacterSlot>();

	UILabel mName;
	UILabel mLevel;
	UISprite mClass;
	GameObject mInfo;
	GameObject mSelectButton;
	GameObject mSelectedButton;
	GameObject mBuyButton;
	GameObject mLevelUpButton;
	UILabel mBuyCost;
	UILabel mLevelUpCost;
	GameObject mModel;
	tk2dSpineAnimation mAnimation;
	Transform mDraggableCamera;
	SysTable.CHARACTER mData;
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
		mBuyButton = tm.FindChild("BuyButton").gameObject;
		mBuyCost = tm.FindChild("BuyButton/Text").GetComponent<UILabel>();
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
		mIndex = ScrollIndex(mIndex, mDatas.Count, mDraggableCamera.localPosition.x - transform.localPosition.x);
		Reset();
	}

	/// <summary>
	/// The index a slot shows when the camera is `offset` to its right: a slot left more than a
	/// slot's width behind jumps five places ahead, one four widths ahead five back.
	/// </summary>
	public static int ScrollIndex(int index, int count, float offset)
	{
		if (offset > 211f && index + 5 < count)
		{
			return index + 5;
		}
		if (offset < -829.5f && index >= 5)
		{
			return index - 5;
		}
		return index;
	}

	public static void SetData(SysTable.CHARACTER data)
	{
		mDatas.Add(data);
	}

	public static void ClearDatas()
	{
		mDatas.Clear();
	}

	/// <summary>
	/// Owned characters first, each part in id order.
	/// </summary>
	public static void SortData()
	{
		mDatas.Sort((a, b) => SortKey(a) - SortKey(b));
	}

	static int SortKey(SysTable.CHARACTER data)
	{
		return (Account.Instance.GetCharacterLv(data.ID) > 0 ? 0 : 10000) + data.ID;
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
		for (int i = 0; i < mSlots.Count; ++i)
		{
			mSlots[i].enabled = true;
			if (mSlots[i].mAnimation != null)
			{
				mSlots[i].mAnimation.enabled = true;
			}
		}
	}

	public static void Hide()
	{
		for (int i = 0; i < mSlots.Count; ++i)
		{
			mSlots[i].enabled = false;
			if (mSlots[i].mAnimation != null)
			{
				mSlots[i].mAnimation.enabled = false;
			}
		}
	}

	/// <summary>
	/// The list camera's x that brings this character's slot to the front.
	/// </summary>
	public static float GetScrollPosition(int sid)
	{
		return Mathf.Max(mDatas.FindIndex(d => d.ID == sid), 0) * WIDTH;
	}

	void Reset()
	{
		gameObject.SetActive(mIndex < mDatas.Count);
		if (mIndex >= mDatas.Count)
		{
			return;
		}
		transform.localPosition = new Vector3(mIndex * WIDTH, 0f, 0f);
		SysTable.CHARACTER data = mDatas[mIndex];
		if (mData != data)
		{
			mData = data;
			if (mModel != null)
			{
				Destroy(mModel);
			}
			mModel = Helper.CreateCharacterModel(mData.ModelName);
			mAnimation = mModel.GetComponent<tk2dSpineAnimation>();
			mAnimation.animationName = "STAY";
			mAnimation.enabled = enabled;
			Vector3 scale = mModel.transform.localScale;
			mModel.transform.parent = transform;
			mModel.transform.localPosition = new Vector3(3.0f, -27.0f, -10.0f);
			mModel.transform.localScale = scale;
			if (mData.ID == 20)
			{
				mModel.GetComponent<tk2dSpineSkeleton>().SetSkin("Basic");
			}
		}
		mName.text = mData.Name;
		mClass.spriteName = Helper.GetClassIconName(mData.CharacterClass);
		int level = Account.Instance.GetCharacterLv(mData.ID);
		mInfo.SetActive(level > 0);
		mLevel.text = level.ToString();
		bool selected = Account.Instance.SelectCharacter.Data.ID == mData.ID;
		mSelectButton.SetActive(!selected);
		mSelectedButton.SetActive(selected);
		// C_upcostLv[i] is the cost from level i, 0 being the purchase; characters with a condition
		// text are not sold here.
		int[] costs = SysTable.Get<SysTable.CHARACTERSKILL>(mData.CharacterSkill).C_upcostLv;
		string condition;
		mBuyButton.SetActive(level == 0 && mData.OpenCondition(out condition));
		mLevelUpButton.SetActive(level > 0 && level < costs.Length);
		mBuyCost.text = mLevelUpCost.text = string.Format("{0:N0}", costs[Mathf.Min(level, costs.Length - 1)]);
	}

	void BuyCharacter()
	{
		Request(new BuyCharacterReq() { Sid = mData.ID }, NetReqWindow.Self.OnBuyCharacter);
	}

	void LevelUpCharacter()
	{
		Request(new LevelUpCharacterReq() { Sid = mData.ID }, NetReqWindow.Self.OnLevelUpCharacter);
	}

	// The coins are checked before the request, as the shop's other coin purchases are.
	void Request(Protocol.Protocol req, NetConn.HandlerFunc handler)
	{
		if (SysTable.Get<SysTable.CHARACTERSKILL>(mData.CharacterSkill).C_upcostLv[Account.Instance.GetCharacterLv(mData.ID)] > Account.Instance.Coin)
		{
			MessageWindow.Self.Show("通知", StringTable.Get(348), OutGameManager.Instance.gameObject, "GoCoinShop", -50.0f, "button_font_buy");
			return;
		}
		NetReqWindow.Request(req, handler);
	}

	void SelectCharacter()
	{
		Account.Instance.SelectCharacter.SetCharacter(mData.ID);
		AHPlayerPrefs.SetInt("SelectCharacterID", mData.ID);
		AHPlayerPrefs.Save();
		Account.Instance.SendCharacterID = true;
		ResetSlots();
		OutGameManager.Instance.SetWalkTagList();
		WalkTagSlot.ResetSlots();
	}
}
