/*
 * Shows one slot in the gift-partner list, where the slot's GameObject name is its index into
 * SRUserData.Instance.mGiftPartnerArr. Start caches the child widgets, loads the partner's table
 * row, parents a model under the slot and registers the slot in the static mParts list. ResetAll
 * uses that list to refresh every live slot. Reset hides slots past the array's end; for the rest
 * it shows exactly one of three states: owned, locked or claimable. Get adds the partner to the
 * local save and the account, then refreshes the partner lists and all slots.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;

public class SRGiftPartnerSlot : MonoBehaviour {

	public int mIndex;
	
	UILabel mName;
	UILabel mDesc;
	UISprite mClassIcon;
	
	GameObject mLockIcon;
	GameObject mGetedIcon;
	GameObject mGetButton;

	SysTable.PARTNER mData;
	
	/// <summary>
	/// Stays null until the first slot's Start runs, so ResetAll needs at least one started slot.
	/// </summary>
	static public List<SRGiftPartnerSlot> mParts;
	
	static public void ResetAll()
	{
		for (int i=0;i<mParts.Count;i++)
		{
			mParts[i].Reset();
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		Transform ts = transform;
		// The object's name must parse as an integer, or int.Parse throws; an object named "2"
		// maps to the third entry.
		mIndex = int.Parse(name);
		
		mName = ts.FindChild("Name").GetComponent<UILabel>();
		mDesc = ts.FindChild("desc").GetComponent<UILabel>();
		mClassIcon  = ts.FindChild("ClassIcon").GetComponent<UISprite>();
		
		mLockIcon = ts.FindChild("lock").gameObject;
		mGetedIcon = ts.FindChild("Geted").gameObject;
		mGetButton = ts.FindChild("Button").gameObject;
		
		if(mIndex < SRUserData.Instance.mGiftPartnerArr.Length)
		{
			mData =SysTable.Get<SysTable.PARTNER>(SRUserData.Instance.mGiftPartnerArr[mIndex].mPid);
			
			GameObject obj =  Helper.CreateCandymonModel(mData.ModelName);
			if(obj != null){
				tk2dSpineAnimation spineAnim = obj.GetComponent<tk2dSpineAnimation>();			
				// The scale is read before reparenting and written back after, so the model keeps
				// its own local scale value under the slot.
				Vector3 scale = obj.transform.localScale;
				obj.transform.parent = this.transform;
				obj.transform.localPosition = new Vector3(0, 10, -10);
				obj.transform.localScale = scale;
			}
			
			Reset();
		}
		
		else
		{
			// Slots past the array have no partner data; Reset deactivates them before anything
			// reads mData.
			mData = null;
			Reset();
		}		
		
		
		if(mParts == null)
		{
			mParts = new List<SRGiftPartnerSlot>();
		}
		mParts.Add(this);
		
		Reset();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	// A slot leaves the list with its scene, so ResetAll touches only live slots.
	void OnDestroy()
	{
		if(mParts != null)
		{
			mParts.Remove(this);
		}
	}

	
	/// <summary>
	/// Needs the widgets cached in Start. A slot is owned when any of the account's partners has a
	/// Sid equal to this entry's mPid.
	/// </summary>
	public void Reset()
	{
		if(mIndex >= SRUserData.Instance.mGiftPartnerArr.Length)
		{
			gameObject.SetActive(false);
			return;
		}
		
		
		mName.text = mData.Name;
		mDesc.text = "收集" + SRUserData.Instance.mGiftPartnerArr[mIndex].mUnlockCount + "个宠物将获得";
		mClassIcon.spriteName = Helper.GetClassIconName(mData.PartnerClass);
		
		
		

		List<AHCandymonInfo> ownedPartners = Account.Instance.MyPartners();
		bool geted = false;
		for(int i = 0;i<ownedPartners.Count;++i)
		{
			AHCandymonInfo row = ownedPartners[i];
			if(row.Sid == SRUserData.Instance.mGiftPartnerArr[mIndex].mPid)
			{
				geted = true;
			}
		}
		
		mLockIcon.SetActive(false);
		mGetedIcon.SetActive(false);
		mGetButton.SetActive(false);
		
		if(geted)
		{
			mGetedIcon.SetActive(true);
		}
		
		else if(SRUserData.Instance.mGiftPartnerArr[mIndex].mUnlockCount > ownedPartners.Count)
		{
			mLockIcon.SetActive(true);
		}
		
		else
		{
			mGetButton.SetActive(true);
		}

	}

	
	public void ShowContentView()
	{
		CandymonBookWindow.Self.SetData(mData);
	}
	

	public void Get()
	{
		GetConnectionFinc();
	}
	
	
	void GetConnectionFinc()
	{
		int partnerId = SRUserData.Instance.mGiftPartnerArr[mIndex].mPid;
		
		NetModuleLocal.db.AddCandymon(partnerId);
		// Persists the local database right after the partner is added, before the account and UI
		// are updated.
		NetModuleLocal.db.Save();
		
		Account.Instance.AddMyPartner(partnerId);
		OutGameManager.Instance.SetPartnerList();
		CandymonBookSlot.SetDatas();
		
		// Every slot is refreshed because the new partner raises the owned count, which can unlock
		// other slots or mark this one as owned.
		SRGiftPartnerSlot.ResetAll();
	}
	
}
