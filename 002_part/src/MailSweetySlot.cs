/*
 * Recycled row of the gift-mail list in SRUserData.Instance.mSweetyMailData. It scrolls and resets
 * through the static mSlots registry the same way as MailFriendSlot: 9 slots jump 9 rows and 603
 * units when the drag panel moves past the 201 or -402 thresholds. Each row shows the sender's
 * name and a fixed message. Taking a gift sends the mail id to the server; a success reply stamps
 * the sender in the friend list, removes the mail, adds one energy candy locally, and refreshes
 * the slots, the UI and the alert count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Protocol;

public class MailSweetySlot : MonoBehaviour
{
    UILabel mName;
    UILabel mContent;
    Transform mTransform;
    UIDragPanelContents mDragPanelContents;
    Transform mDraggablePanelTransform;
    static List<MailSweetySlot> mSlots = null;
    int mOriIndex;
    public int mIndex;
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
        mName = mTransform.FindChild("name").GetComponent<UILabel>();
        mContent = mTransform.FindChild("content").GetComponent<UILabel>();
        mIndex = int.Parse(name);
        mOriIndex = mIndex;
        mFirstPosition = mTransform.localPosition;
    }
    void Start()
    {
        if (mSlots == null)
        {
            mSlots = new List<MailSweetySlot>();
        }
        mSlots.Add(this);
        mStartListY = mTransform.localPosition.y;
        mOriStartListY = mStartListY;
    }

    public static void ResetAll()
    {
        if (mSlots == null)
        {
            mSlots = new List<MailSweetySlot>();
        }
        for (int i = 0; i < mSlots.Count; i++)
        {
            mSlots[i].gameObject.SetActive(true);
            mSlots[i].mIsChanged = false;
            mSlots[i].mIndex = mSlots[i].mOriIndex;
            mSlots[i].mTransform.localPosition = mSlots[i].mFirstPosition;
            mSlots[i].mStartListY = mSlots[i].mOriStartListY;
            // Update runs at once, so the labels and visibility follow the restored index within
            // this call instead of on the next frame.
            mSlots[i].Update();
        }
    }

    void Update()
    {
        if (mDraggablePanelTransform == null)
        {
            mDraggablePanelTransform = mDragPanelContents.draggablePanel.transform;
            // Runs only on the first Update, after Start has stored the slot's own y;
            // mOriStartListY is updated too, so ResetAll restores this converted baseline.
            mStartListY = mDragPanelContents.draggablePanel.transform.localPosition.y - mStartListY;
            mOriStartListY = mStartListY;
        }

        List<MailDataSlot> mailData = SRUserData.Instance.mSweetyMailData;

        float gapY = mDraggablePanelTransform.localPosition.y - mStartListY;
        if (gapY > 201f)
        {
            mIndex += 9;
            if (mIndex >= mailData.Count)
            {
                mIndex -= 9;
            }
            else
            {
                Vector3 newPosition = mTransform.localPosition + new Vector3(0f, -603f, 0f);
                mIsChanged = false;
                mTransform.localPosition = newPosition;
                // The baseline follows the slot by 603 units, so gapY drops back into the band
                // between -402 and 201.
                mStartListY += 603;
            }
        }
        else if (gapY < -402f)
        {
            mIndex -= 9;
            if (mIndex < 0)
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
        if (!mIsChanged)
        {
            mIsChanged = true;
            if (mailData.Count > mIndex)
            {
                Reset();
            }
            else
            {
                if (mIndex < 9)
                {
                    this.gameObject.SetActive(false);
                }
            }
        }
    }

    void Reset()
    {
        mName.text = SRUserData.Instance.mSweetyMailData[mIndex].name;
        mContent.text = "我赠送了你一个能量糖果,你也送我一个呗~";
    }

    void Ok()
    {
        LFServerManager.Instance.Send("mail/take", SRUserData.Instance.UserDataId, GetCallFunc, "mailId", SRUserData.Instance.mSweetyMailData[mIndex].mailid);
        // The alert count is recomputed here before the reply arrives, and again in GetCallFunc
        // after the mail is removed.
        SRMailManager.Self.ResetAlertCount();
    }

    void GetCallFunc(string _text)
    {
        JsonData jd = JsonMapper.ToObject(_text);
        if (jd["ret"].ToString() == "1000")
        {
            // The sender is looked up by uid before RemoveAt, because the lookup reads the mail at
            // mIndex; only the first matching friend is stamped.
            for (int i = 0; i < SRUserData.Instance.mFirendLBData.Count; i++)
            {
                if (SRUserData.Instance.mFirendLBData[i].uid == SRUserData.Instance.mSweetyMailData[mIndex].uid)
                {
                    SRUserData.Instance.mFirendLBData[i].last_recv_energy_candy_date = DateTime.Now;
                    break;
                }
            }
            SRUserData.Instance.mSweetyMailData.RemoveAt(mIndex);
            ResetAll();
            // The candy is credited locally only after the server confirms with ret 1000.
            NetModuleLocal.db.NumEnergyCandies += 1;
            SRUserData.Instance.FlushUIData();
            OutGameManager.Instance.UpdateFriendList();
            SRMailManager.Self.ResetAlertCount();
        }
    }
}
