/*
 * Recycled row in the diamond-gift friend list, drawing entries from the static mDatas list that
 * GemSendWindow fills. Each slot's row comes from its GameObject name. When the drag panel's
 * offset leaves the band from -402 to 201, Update moves the slot nine rows and 603 units, then
 * reloads its entry and redraws the name. Tapping Ok opens GemSendAskWindow for the shown entry.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class GemSendSlot : MonoBehaviour
{
    UIProfileImage mIcon;
    UISprite mIconFrame;
    UILabel mTitle;

    LBSlot mData = null;

    Transform mTransform;

    UIDragPanelContents mDragPanelContents;

    public static List<LBSlot> mDatas;
    static List<GemSendSlot> mSlots;
    public int mIndex = 0;
    bool mIsChanged = false;
    float mStartListY;

    void Awake()
    {
        // Only Awake creates the list, so AddInfo and ClearDatas need at least one slot to have
        // woken first.
        if (mDatas == null)
        {
            mDatas = new List<LBSlot>();
        }
        mTransform = transform;
        mIndex = int.Parse(name);
        mIcon = mTransform.FindChild("Icon").GetComponent<UIProfileImage>();
        mIconFrame = mTransform.FindChild("BG2").GetComponent<UISprite>();
        mTitle = mTransform.FindChild("Label1").GetComponent<UILabel>();
        mDragPanelContents = GetComponent<UIDragPanelContents>();
    }

    void Start()
    {
        mStartListY = mDragPanelContents.draggablePanel.transform.localPosition.y - mTransform.localPosition.y;
    }

    public static void AddInfo(LBSlot data)
    {
        mDatas.Add(data);
    }

    public static void ClearDatas()
    {
        mDatas.Clear();
    }

    void Update()
    {
        float startY = mDragPanelContents.draggablePanel.transform.localPosition.y - mStartListY;
        if (startY > 201)
        {
            mIndex += 9;
            // Uses >= so a jump never lands on a row past the last entry.
            if (mIndex >= mDatas.Count)
            {
                mIndex -= 9;
            }
            else
            {
                Vector3 v = mTransform.localPosition + new Vector3(0, -603, 0);
                // Recycled slots are kept at z -10.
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
                // The row has no entry and lies on the first page, so the slot is hidden; nothing
                // in this class turns it back on.
                gameObject.SetActive(false);
            }
        }
    }

    void Reset()
    {
        // Fits the name into 230 width units through Helper.SetUILabelText; the profile texture is
        // cleared rather than loaded.
        Helper.SetUILabelText (ref mTitle, mData.name, 230);

        mIcon.TextureName = String.Empty;
    }

    void Ok()
    {
        GemSendAskWindow.Self.Show(mData);
    }
}
