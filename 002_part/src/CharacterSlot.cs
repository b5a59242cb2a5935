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

	SysTable.CHARACTER mData;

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
		SetView(mData.ModelName, mData.Name, mData.CharacterClass, Account.Instance.GetCharacterLv(mData.ID), Account.Instance.SelectCharacter.Data.ID == mData.ID);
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

	void SelectCharacter()
	{
		Account.Instance.SelectCharacter.SetCharacter(mData.ID);
		AHPlayerPrefs.SetInt("SelectCharacterID", mData.ID);
		AHPlayerPrefs.Save();
		Account.Instance.SendCharacterID = true;
		ResetSlots();
		// The walk-tag list leaves the main character out.
		OutGameManager.Instance.SetWalkTagList();
		WalkTagSlot.ResetSlots();
	}
}
