using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A slot of the character shop list: every open character, owned ones first; an owned one can be
/// chosen as the main character.
/// </summary>
public class CharacterSlot : ListSlot<CharacterSlot>
{
	public static List<SysTable.CHARACTER> mDatas = new List<SysTable.CHARACTER>();
	public static int IndexOffset;

	GameObject mBuyButton;
	UILabel mBuyCost;
	SysTable.CHARACTER mData;

	protected override void Awake()
	{
		base.Awake();
		mBuyButton = transform.FindChild("BuyButton").gameObject;
		mBuyCost = transform.FindChild("BuyButton/Text").GetComponent<UILabel>();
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

	/// <summary>
	/// The list camera's x that brings this character's slot to the front.
	/// </summary>
	public static float GetScrollPosition(int sid)
	{
		return Mathf.Max(mDatas.FindIndex(d => d.ID == sid), 0) * WIDTH;
	}

	protected override int Count
	{
		get { return mDatas.Count; }
	}

	protected override void Refresh()
	{
		mData = mDatas[mIndex];
		int level = Account.Instance.GetCharacterLv(mData.ID);
		// C_upcostLv[i] is the cost from level i, 0 being the purchase; characters with a condition
		// text are not sold here.
		int[] costs = SysTable.Get<SysTable.CHARACTERSKILL>(mData.CharacterSkill).C_upcostLv;
		SetView(mData.ModelName, mData.Name, mData.CharacterClass, level, Account.Instance.SelectCharacter.Data.ID == mData.ID, costs);
		string condition;
		mBuyButton.SetActive(level == 0 && mData.OpenCondition(out condition));
		mBuyCost.text = string.Format("{0:N0}", costs[0]);
	}

	protected override GameObject CreateModel(string modelName)
	{
		GameObject model = Helper.CreateCharacterModel(modelName);
		model.GetComponent<tk2dSpineAnimation>().animationName = "STAY";
		if (mData.ID == 20)
		{
			model.GetComponent<tk2dSpineSkeleton>().SetSkin("Basic");
		}
		return model;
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
		// The walk-tag partner moves off the new main character as at the lobby's start.
		OutGameManager.Instance.CheckWalkTagCharacter();
		AHPlayerPrefs.Save();
		Account.Instance.SendCharacterID = true;
		ResetSlots();
		// The walk-tag list leaves the main character out.
		OutGameManager.Instance.SetWalkTagList();
		WalkTagSlot.ResetSlots();
	}
}
