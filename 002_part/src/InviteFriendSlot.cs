/*
 * Recycled row in the received-invitations list of AddFriendWindow. UpdateList copies up to 30
 * invitations into the static mDatas list, reactivates and marks for reload every registered slot,
 * and toggles the window's empty-list view. While the drag panel scrolls, Update moves the slot
 * nine rows and 603 units when its offset leaves the band from -402 to 201, then redraws it. Its
 * buttons open the accept, decline or detail views for the shown invitation.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class InviteFriendSlot : MonoBehaviour
{
    public UISprite BG;
    
    UIProfileImage mIcon;
    UISprite mIconFrame;
    UILabel mTitle;
    UILabel mLevel;
    UILabel mSubTitle;

    InviteFriendInfo2 mData = null;

    Transform mTransform;
    Transform mDraggablePanelTransform;
    UIDragPanelContents mDragPanelContents;

    public static List<InviteFriendInfo2> mDatas;
    static List<InviteFriendSlot> mSlots;
    /// <summary>
    /// Starting row. Unlike the other list slots it is not read from the object name, so it must be
    /// set on the object.
    /// </summary>
    public int mIndex = 0;
    bool mIsChanged = false;
    float mStartListY;

    void OnLevelWasLoaded(int level)
    {
        mSlots = null;
    }
    void Awake()
    {
        if (mDatas == null)
        {
            mDatas = new List<InviteFriendInfo2>();
        }

        mTransform = transform;
        mDragPanelContents = GetComponent<UIDragPanelContents>();
        // Holds the slot's own y only until the first Update turns it into panel y minus slot y.
        mStartListY = mTransform.localPosition.y;

        BG = mTransform.FindChild("BG").GetComponent<UISprite>();
        mIcon = mTransform.FindChild("Icon").GetComponent<UIProfileImage>();
        mIconFrame = mTransform.FindChild("BG2").GetComponent<UISprite>();
        mTitle = mTransform.FindChild("Label1").GetComponent<UILabel>();
        mSubTitle = mTransform.FindChild("Label2").GetComponent<UILabel>();
    }

    void Start()
    {
        if (mSlots == null)
        {
            mSlots = new List<InviteFriendSlot>();
        }
        mSlots.Add(this);
    }

    void Update()
    {
        // The panel transform is looked up on the first Update rather than in Start; from then on
        // mStartListY is the base the offset is measured against.
        if (mDraggablePanelTransform == null)
        {
            mDraggablePanelTransform = mDragPanelContents.draggablePanel.transform;
            mStartListY = mDraggablePanelTransform.localPosition.y - mStartListY;
        }
        // Example: an offset of 230 is past 201, so the slot advances nine rows and drops 603, and
        // the offset becomes -373, inside the band again.
        float startY = mDraggablePanelTransform.localPosition.y - mStartListY;

        if (startY > 201)
        {
            mIndex += 9;
            if (mIndex >= mDatas.Count)
            {
                mIndex -= 9;
            }
            else
            {
                Vector3 v = mTransform.localPosition + new Vector3(0, -603, 0);
                v.z = -10;
                mIsChanged = false;
                mTransform.localPosition = v;
                mStartListY += 603;
            }
        }
        else if (startY < -402)
        {
            mIndex -= 9;
            if (mIndex < 0)
            {
                mIndex += 9;
            }
            else
            {
                Vector3 v = mTransform.localPosition + new Vector3(0, 603, 0);
                v.z = -10;
                mIsChanged = false;
                mTransform.localPosition = v;
                mStartListY -= 603;
            }
        }

        if (!mIsChanged)
        {
            mIsChanged = true;
            if (mDatas.Count > mIndex)
            {
                mData = mDatas[mIndex];
                Reset();
            }
            else if (mIndex < 9)
            {
                // Empty first-page rows are hidden until UpdateList reactivates them.
                gameObject.SetActive(false);
            }
        }
    }

    void Reset()
    {
        if (mIndex % 2 == 0)
        {
            BG.spriteName = "ranking_sell";
        }
        else
        {
            BG.spriteName = "ranking_sell02";
        }

        // When the privacy setting hides the portrait, the name and URL on the entry are
        // overwritten, so the title shows the replacement nickname and the icon gets an empty
        // texture name.
        if (!Helper.IsShowPortrait(mData.friendblocktype))
        {
            mData.portrait_url = string.Empty;
            mData.Nickname = "비공개";
            mIcon.TextureName = string.Empty;
        }

        // Width limit of 175 through Helper.SetUILabelText.
        Helper.SetUILabelText (ref mTitle, mData.Nickname, 175);
        mIcon.TextureName = mData.portrait_url;

        // 받은 날짜
        mSubTitle.text = mData.invite_date.ToString();
    }

    public static void UpdateList(List<InviteFriendInfo2> list)
    {
        if (mDatas == null)
        {
            mDatas = new List<InviteFriendInfo2>();
        }
        mDatas.Clear();

        for (int i = 0; i < list.Count; i++)
        {
            // Stops at 30 kept entries, and masked ones do not count. Example: a list of 40 with 4
            // masked among the first 34 fills exactly 30.
            if (mDatas.Count >= 30) break;

            // Entries whose friendblocktype has FBT_RECV_NOTLEVEL set are skipped.
            if (Helper.IsMasking(list[i].friendblocktype, eFriendBlockType.FBT_RECV_NOTLEVEL)) continue;
            
            mDatas.Add(list[i]);
        }

        if (mSlots != null)
        {
            for (int i = 0; i < mSlots.Count; ++i)
            {
                mSlots[i].gameObject.SetActive(true);
                mSlots[i].mIsChanged = false;
            }
        }

        // AddFriendWindow.Self must exist, since the empty view is set on every call.
        if (mDatas.Count == 0)
        {
            AddFriendWindow.Self.mInviteEmptyRoot.SetActive(true);
        }
        else
        {
            AddFriendWindow.Self.mInviteEmptyRoot.SetActive(false);
        }
    }
    void Ok()
    {
        InviteAcceptWindow.Self.Show(mData);
    }

    void Delete()
    {
        InviteDeleteWindow.Self.Show(mData);
    }

    void Click()
    {
        AddFriendWindow.Self.SetDetailInfo(mData);
    }
}
