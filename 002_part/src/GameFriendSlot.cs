/*
 * Shows one row of the world leaderboard in a scrolling list that reuses a small set of slot
 * objects. Each slot takes its row number from its GameObject name. While the drag panel scrolls,
 * Update moves the slot nine rows forward or back and shifts it 603 units so it reappears on the
 * other side. Whenever the row changes or ResetAll runs, mIsChanged is cleared, and the next
 * Update reads SRUserData.Instance.mWorldLBData[mIndex] and redraws through Reset. Live slots are
 * kept in the static mSlots list, which is dropped on every level load and refilled as slots
 * start.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class GameFriendSlot : MonoBehaviour
{
    LBSlot mInfo = null;

    public UISprite BG;
    
    UILabel mName;
    UILabel mSelfName;
    UILabel mLevel;
    UILabel mScore;
    UISprite mIcon;
    UISprite mPhoto;
    UISprite mRankIcon;
    UILabel mRanking;
    UILabel mLVNum;
    Transform mTransform;
        
    UIDragPanelContents mDragPanelContents;    

    // 회원정보 보여주는 루트
    GameObject mInfoRoot;
    /// <summary>
    /// Shared by the slots so ResetAll can reach them; set to null in OnLevelWasLoaded and
    /// recreated by the first Start that follows.
    /// </summary>
    static List<GameFriendSlot> mSlots;
    /// <summary>
    /// Row of mWorldLBData this slot shows; Awake parses it from the GameObject name, so each slot
    /// must be named with a plain integer such as "0" or "8", or int.Parse throws.
    /// </summary>
    public int mIndex = 0;
    /// <summary>
    /// False means the next Update must reload mInfo and redraw.
    /// </summary>
    bool mIsChanged = false;
    bool mIsAddFriendSlot = false;
    
    /// <summary>
    /// Panel y minus slot y, captured in Start; subtracting it from the panel's current y gives the
    /// slot's scrolled offset.
    /// </summary>
    float mStartListY;

    public static bool worldf = true;
    void OnLevelWasLoaded(int level)
    {
        mSlots = null;
    }
    void Awake()
    {
        mInfo = null;
        mTransform = transform;
        mIndex = int.Parse(name);
        BG = mTransform.FindChild("BG").GetComponent<UISprite>();
        mSelfName = mTransform.FindChild("Info/selfName").GetComponent<UILabel>();
        mScore = mTransform.FindChild("Info/Score").GetComponent<UILabel>();
        mPhoto = mTransform.FindChild("Info/Sprite").GetComponent<UISprite>();
        mRankIcon = mTransform.FindChild("Info/RankingIcon").GetComponent<UISprite>();
        mRanking = mTransform.FindChild("Info/Ranking").GetComponent<UILabel>();
        mInfoRoot = mTransform.FindChild("Info").gameObject;

        mDragPanelContents = GetComponent<UIDragPanelContents>();
    }

    public static void UpdateList()
    {
    }

    void Start()
    {
        if (mSlots == null)
        {
            mSlots = new List<GameFriendSlot>();
        }
        mSlots.Add(this);
        // Needs a UIDragPanelContents on the same object with its draggablePanel set, since Awake
        // and this line read it without checks.
        mStartListY = mDragPanelContents.draggablePanel.transform.localPosition.y - mTransform.localPosition.y;
    }

    void SetRankIcon()
    {
        mRanking.enabled = true;

        mRankIcon.spriteName = "add_bg_lbrank_4";

        // Shows the rank number followed by 名; the icon sprite is the same for every rank.
        mRanking.text = string.Format("{0} 名", mInfo.rank);
    }

    void Update()
    {    
        // Offset of the slot within the scrolled view. Leaving the band from -402 to 201 recycles
        // the slot; the band is 603 wide, the same as the jump, so after one jump the offset lands
        // back inside. Example: at 250 the slot goes from row 3 to row 12, moves down 603, and the
        // offset becomes 250 - 603 = -353.
        float startY = mDragPanelContents.draggablePanel.transform.localPosition.y - mStartListY;
        if (startY > 201)
        {
            mIndex += 9;
            if (mIndex > SRUserData.Instance.mWorldLBData.Count)
            {
                // Row past the end: the step is undone and the slot stays where it is.
                mIndex -= 9;
            }
            else
            {
                Vector3 v = mTransform.localPosition + new Vector3(0, -603, 0);
                v.z = 0;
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
                // Already among the first nine rows, so there is nothing above to take.
                mIndex += 9;
            }
            else
            {
                Vector3 v = mTransform.localPosition + new Vector3(0, 603, 0);
                v.z = 0;
                mIsChanged = false;
                mTransform.localPosition = v;
                mStartListY -= 603;
            }
        }

        if (!mIsChanged)
        {
            // Set first so later frames skip this block until the row changes again.
            mIsChanged = true;
            if (SRUserData.Instance.mWorldLBData.Count > mIndex)
            {
                if (!mInfoRoot.activeSelf)
                {
                    mInfoRoot.SetActive(true);
                }
                mIsAddFriendSlot = false;
                mInfo = SRUserData.Instance.mWorldLBData[mIndex];
                Reset();
            }
            else if(mIndex < 9)
            {
                // No data for this row and it belongs to the first page, so the slot is hidden;
                // ResetAll turns it back on.
                gameObject.SetActive(false);
            }
            else
            {
                // No data for a row beyond the first page: the slot steps back nine rows and moves
                // up 603, leaving mIsChanged false so the row is reloaded on the next frame.
                mIndex -= 9;
                Vector3 v = mTransform.localPosition + new Vector3(0, 603, 0);
                v.z = 0;
                mIsChanged = false;
                mTransform.localPosition = v;
                mStartListY -= 603;
            }
        }

        // 현재 계산되는 캐릭터가 본인 캐릭터라면 항상 업데이트한다.!!!!
        if (mInfo != null && mInfo.gameid == SRUserData.Instance.UserGameId)
        {
            mPhoto.spriteName = "player_head_" + SRUserData.Instance.UserHeadId;
        }
    }

    void GetSelfRanking()
    {
    }
    /// <summary>
    /// Turns every registered slot back on and marks it for reload, so each redraws from
    /// mWorldLBData on its next Update.
    /// </summary>
    public static void ResetAll()
    {
        if (mSlots != null)
        {
            for (int i = 0; i < mSlots.Count; ++i)
            {
                mSlots[i].gameObject.SetActive(true);
                mSlots[i].mIsChanged = false;
            }
        }
    }
    public void Reset()
    {
        // Nothing is drawn until Update has assigned mInfo.
        if (mInfo == null) return;

        // Row 1 shows the entry's own name; every other row gets a name from
        // SRUserData.Instance.GetRandName.
        if (mIndex == 1)
        {
            mSelfName.text = mInfo.name;
        }
        else
        {
            mSelfName.text = SRUserData.Instance.GetRandName();
        }
                
        mScore.text = mInfo.highscore.ToString();
        mPhoto.spriteName = "player_head_" + mInfo.headIcon;

        // Backgrounds alternate by row parity.
        if (mIndex % 2 == 0)
        {
            BG.spriteName = "ranking_sell";
        }
        else
        {
            BG.spriteName = "ranking_sell02";
        }

        // The player's own entry overrides the background and photo set above and shows the name
        // label.
        if (mInfo.gameid == SRUserData.Instance.UserGameId)
        {
            BG.spriteName = "add_bg_lb_self";
            mPhoto.spriteName = "player_head_" + SRUserData.Instance.UserHeadId;
            mSelfName.gameObject.SetActive(true);
        }

        SetRankIcon();
    }
    void OnBecameVisible()
    {
        // Turning the component off stops Update, so a hidden slot neither recycles nor redraws
        // until it becomes visible again.
        enabled = true;
    }
    void OnBecameInvisible()
    {
        enabled = false;
    }

    
    void SendCandy()
    {
        // An entry with an empty uid sends a SetMsgBlockReq with the account's friendblocktype
        // through NetReqWindow; otherwise the uid is parsed as an int and the candy window opens
        // for that user.
        if (mInfo.uid == string.Empty)
        {
            NetReqWindow.Request(new SetMsgBlockReq() { friendblocktype = Account.Instance.MyInfo.friendblocktype }, NetReqWindow.Self.OnSetMsgBlock, true);
        }
        else
        {
            CandySendWindow.Self.Show(int.Parse(mInfo.uid), mInfo.name);
        }
    }

    void SetDetailInfo()
    {
    }
}
