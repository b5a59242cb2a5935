/*
 * Recycled row of the system-mail list in SRUserData.Instance.mSystemMailData, using the same
 * 9-slot, 603-unit scroll scheme and static mSlots reset as the other mail slots. Reset fills in a
 * fixed sender name, the mail's theme and, from the first reward, an icon and an "x<count>" label.
 * Selecting a row opens SRMailContentWindow on that mail and asks the server to take it. It then
 * removes the mail locally at once without waiting for a reply, recomputes the alert count and
 * resets all slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Protocol;

public class MailSystemSlot : MonoBehaviour
{
	UILabel mName;
	UILabel mContent;
    /// <summary>
    /// Both public references, this one and mMailSprite, are overwritten in Awake by the gift/count
    /// and gift children.
    /// </summary>
    public UILabel mLabel;
	Transform mTransform;
	UIDragPanelContents mDragPanelContents;
	Transform mDraggablePanelTransform;
    public UISprite mMailSprite;
	static List<MailSystemSlot> mSlots = null;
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
		mMailSprite = mTransform.FindChild("gift").GetComponent<UISprite>();
		mLabel = mTransform.FindChild("gift/count").GetComponent<UILabel>();
		// The object's name is parsed as the home index, so Awake throws if that name is not an
		// integer.
		mIndex = int.Parse(name);
		mOriIndex = mIndex;
		mFirstPosition = mTransform.localPosition;
    }
	void Start()
	{
		if(mSlots == null)
		{
			mSlots = new List<MailSystemSlot>();
		}
		mSlots.Add(this);
		mStartListY = mTransform.localPosition.y;
		mOriStartListY = mStartListY;
	}

	public static void ResetAll()
	{
		if(mSlots == null)
		{
			mSlots = new List<MailSystemSlot>();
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
        if (mDraggablePanelTransform == null)
        {
            mDraggablePanelTransform = mDragPanelContents.draggablePanel.transform;
            mStartListY = mDragPanelContents.draggablePanel.transform.localPosition.y - mStartListY;
            mOriStartListY = mStartListY;
        }

        List<MailDataSlot> mailData = SRUserData.Instance.mSystemMailData;

        float gapY = mDraggablePanelTransform.localPosition.y - mStartListY;
        // Scrolling up past 201 moves the slot 9 rows further down the list; scrolling down past
        // -402 moves it 9 rows back. Each move happens only if that entry exists.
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
			// A home-row slot with no entry is hidden; ResetAll reactivates it before the next
			// check.
			if(mailData.Count > mIndex)
			{
				Reset();
			}
			else
			{
				if(mIndex < 9)
				{
					this.gameObject.SetActive(false);
				}
			}
        }
	}
	
	void Reset()
	{
        mName.text = "糖果酷跑官方团队";
        MailDataSlot d = SRUserData.Instance.mSystemMailData[mIndex];
        mContent.text = d.theme;
        // Stays empty for unlisted type codes, so the length check below leaves the sprite blank.
        string spriteName = string.Empty;
        List<SRGiftClass> giftList = d.reward;
        // Only the first reward is shown; a mail with no rewards, or with an unlisted type code,
        // shows no icon or count.
        this.mMailSprite.spriteName = string.Empty;
        mLabel.text = string.Empty;
        if (giftList.Count > 0)
        {
            // Each listed code picks its own sprite and writes the count as "x" plus the number;
            // for example, count 50 gives "x50".
            switch (giftList[0].type)
            {
                case "001":
                    spriteName = "store_img_coin01";
                    mLabel.text = "x" + giftList[0].count;
                    break;
                case "002":
                    spriteName = "store_img_dia01";
                    mLabel.text = "x" + giftList[0].count;
                    break;
                case "003":
                    spriteName = "store_img_energy01";
                    mLabel.text = "x" + giftList[0].count;
                    break;
                case "010":
                    spriteName = "Mail_Physical";
                    mLabel.text = "x" + giftList[0].count;
                    break;
                case "011":
                    spriteName = "Mail_Shield";
                    mLabel.text = "x" + giftList[0].count;
                    break;
                case "012":
                    spriteName = "Mail_Exp";
                    mLabel.text = "x" + giftList[0].count;
                    break;
                case "013":
                    spriteName = "Mail_Relay";
                    mLabel.text = "x" + giftList[0].count;
                    break;
                case "014":
                    spriteName = "Mail_Soda";
                    mLabel.text = "x" + giftList[0].count;
                    break;
                case "022":
                    spriteName = "Partner_Box";
                    mLabel.text = "x" + giftList[0].count;
                    break;
                default:
                    break;
            }
            if (spriteName.Length > 0)
            {
                this.mMailSprite.spriteName = spriteName;
            }
        }
	}

	void Select()
	{

        // The content window gets the entry before RemoveAt shifts the list under mIndex.
        SRMailContentWindow.Self.Show(SRUserData.Instance.mSystemMailData[mIndex]);
		// No callback is passed, so the server reply is not checked and the local removal happens
		// either way.
		LFServerManager.Instance.Send("mail/take", SRUserData.Instance.UserDataId, null, "mailId", SRUserData.Instance.mSystemMailData[mIndex].mailid);
		SRUserData.Instance.mSystemMailData.RemoveAt(mIndex);
        SRMailManager.Self.ResetAlertCount();
		// Every slot goes back to its home row, so the shortened list is redrawn from those rows.
		ResetAll();
	}
}
