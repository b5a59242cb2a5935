/*
 * Shows one row of a recycled list of friend requests. Each slot is named after its home row,
 * starts on that entry of SRUserData.Instance.mFriendMailData, and moves 9 rows and 603 units down
 * or up as the drag panel scrolls past it, so a fixed set of slots covers the whole list. All
 * slots share the static mSlots registry, which ResetAll walks to send every slot back home after
 * the data changes. Accepting or refusing sends the request id to the server; on a success reply
 * the entry is removed locally and all slots are reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Protocol;

public class MailFriendSlot : MonoBehaviour
{
    UILabel mName;
	UILabel mContent;
    UISprite mHead;
	Transform mTransform;
	UIDragPanelContents mDragPanelContents;
	Transform mDraggablePanelTransform;
	/// <summary>
	/// Filled in Start and cleared on each level load, so entries from an unloaded scene are
	/// dropped.
	/// </summary>
	static List<MailFriendSlot> mSlots = null;
	int mOriIndex;
	public int mIndex;
	/// <summary>
	/// False means the labels must be redrawn from mIndex on the next Update.
	/// </summary>
	bool mIsChanged;
	Vector3 mFirstPosition;
	float mStartListY;
	float mOriStartListY;


	void OnLevelWasLoaded(int level)
	{
		mSlots = null;
	}
    void Awake()
    {
		mTransform = transform;
		mDragPanelContents = GetComponent<UIDragPanelContents>();
		mName = mTransform.FindChild("title").GetComponent<UILabel>();
		mContent = mTransform.FindChild("content").GetComponent<UILabel>();
        mHead = mTransform.FindChild("head").GetComponent<UISprite>();
		mIndex = int.Parse(name);
		// The index (the row's name) is the slot's home row; ResetAll returns here.
		mOriIndex = mIndex;
		mFirstPosition = mTransform.localPosition;
    }
	void Start()
	{
		if(mSlots == null)
		{
			mSlots = new List<MailFriendSlot>();
		}
		mSlots.Add(this);
		// For now this holds the slot's own y; the first Update turns it into the panel y minus
		// this value.
		mStartListY = mTransform.localPosition.y;
		mOriStartListY = mStartListY;
	}

	public static void ResetAll()
	{
		if(mSlots == null)
		{
			mSlots = new List<MailFriendSlot>();
		}
		for(int i = 0; i < mSlots.Count; i++)
		{
            mSlots[i].gameObject.SetActive(true);
			mSlots[i].mIsChanged = false;
			mSlots[i].mIndex = mSlots[i].mOriIndex;
			mSlots[i].mTransform.localPosition = mSlots[i].mFirstPosition;
			mSlots[i].mStartListY = mSlots[i].mOriStartListY;
			mSlots[i].Update();
		}
	}
	
	void Update()
	{
		if(mDraggablePanelTransform == null)
		{
			mDraggablePanelTransform = mDragPanelContents.draggablePanel.transform;
			mStartListY = mDragPanelContents.draggablePanel.transform.localPosition.y - mStartListY;
			mOriStartListY = mStartListY;
		}
		
		List<FriendRequistSlot> mailData = SRUserData.Instance.mFriendMailData;

		// gapY is how far the panel has scrolled beyond this slot's baseline. Example: baseline
		// 100 and panel y 302 give gapY 202, above 201, so the slot jumps 9 rows ahead and the
		// baseline becomes 703, which leaves gapY at -401, back inside the band.
		float gapY = mDraggablePanelTransform.localPosition.y - mStartListY;
		if(gapY > 201f)
		{
			mIndex += 9;
			// There is no entry 9 rows further on, so the step is undone and the slot stays where
			// it is.
			if(mIndex >= mailData.Count)
			{
				mIndex -= 9;
			}
			else
			{
				Vector3 newPosition = mTransform.localPosition + new Vector3(0f, -603f, 0f);
				mIsChanged = false;
				mTransform.localPosition = newPosition;
				mStartListY += 603;
			}
		}
		else if(gapY < -402f)
		{
			mIndex -= 9;
			if(mIndex < 0)
			{
				mIndex += 9;
			}
			else
			{
				Vector3 newPosition = mTransform.localPosition + new Vector3(0f, 603f, 0f);
				mIsChanged = false;
				mTransform.localPosition = newPosition;
				mStartListY -= 603;
			}
		}
		if(!mIsChanged)
		{
			mIsChanged = true;
			if(mailData.Count > mIndex)
			{
				Reset();
			}
			else
			{
				// Only a slot still on its home row is hidden when it has no entry.
				if(mIndex < 9)
				{
					this.gameObject.SetActive(false);
				}
			}
		}
	}
	
	void Reset()
	{
		mName.text = SRUserData.Instance.mFriendMailData[mIndex].fromGameName;
		mContent.text = SRUserData.Instance.mFriendMailData[mIndex].msgContent;
        mHead.spriteName = "player_head_" + SRUserData.Instance.mFriendMailData[mIndex].fromHeadIcon;    
	}

    void Ok()
    {
        // The friend list request goes out right away, without waiting for the agree reply.
        LFServerManager.Instance.Send("friend/agree", SRUserData.Instance.UserDataId, AgreeFriengRequestCallFunc, "requestId", SRUserData.Instance.mFriendMailData[mIndex]._id);
        LFServerManager.Instance.Send("friend/list", SRUserData.Instance.UserDataId, GetFriendLBDataFinc);
    }

    void Cancel()
    {
        LFServerManager.Instance.Send("friend/refuse", SRUserData.Instance.UserDataId, CancelFriengRequestCallFunc, "requestId", SRUserData.Instance.mFriendMailData[mIndex]._id);
    }

    void CancelFriengRequestCallFunc(string _text)
    {
        JsonData jd = JsonMapper.ToObject(_text);
        if (jd["ret"].ToString() == "1000")
        {
            SRUserData.Instance.mFriendMailData.RemoveAt(mIndex);
            ResetAll();
        }
    }

    void AgreeFriengRequestCallFunc(string _text)
    {
        JsonData jd = JsonMapper.ToObject(_text);
        if (jd["ret"].ToString() == "1000")
        {
            SRUserData.Instance.mFriendMailData.RemoveAt(mIndex);
            ResetAll();
        }
    }

    void GetFriendLBDataFinc(string _text)
    {
        SRUserData.Instance.GetFriendLBDataFinc(_text);
        OutGameManager.Instance.UpdateFriendList();
        SRMailManager.Self.ResetAlertCount();
    }
}
