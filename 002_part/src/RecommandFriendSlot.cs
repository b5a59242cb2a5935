/*
 * One row in a recommended-friends list. Awake caches the child widgets by name, SetInfo fills
 * them from a UserInfo_Lite, and the Ok and Click handlers pass the stored data to other windows.
 */
using UnityEngine;
using Protocol;

public class RecommandFriendSlot : MonoBehaviour {
	public UISprite BG;
	UIProfileImage mIcon;
	UISprite mIconFrame;
	UILabel mTitle;
	UILabel mSubTitle;
	UILabel mLevel;
	UserInfo_Lite mData;
	
    void Awake()
    {
		Transform trans = transform;
        
        BG = trans.FindChild("BG").GetComponent<UISprite>();
		mIcon = trans.FindChild("Icon").GetComponent<UIProfileImage>();
        mIconFrame = trans.FindChild("BG2").GetComponent<UISprite>();
        mTitle = trans.FindChild("Label1").GetComponent<UILabel>();
        mSubTitle = trans.FindChild("Label2").GetComponent<UILabel>();
		mLevel = trans.FindChild("Level").GetComponent<UILabel>();
	}

    public void SetInfo(UserInfo_Lite data)
    {
        mData = data;

        // The format uses hh, which is 12-hour time with no AM/PM marker.
        mSubTitle.text = string.Format("최종접속시간 {0:yy/MM/dd hh:mm}", mData.lastplay_date);
        mLevel.text = mData.level.ToString();
		mIcon.TextureName = string.Empty;
		
        // When the portrait may not be shown, mData's nickname and portrait URL are replaced
        // before display. Ok and Click later pass on this altered data.
        if (!Helper.IsShowPortrait(mData.friendblocktype)) {
			
			mData.Nickname = "비공개";
			mData.portrait_url = string.Empty;
        }
        // Helper.SetUILabelText is given 225 as the width argument.
        Helper.SetUILabelText(ref mTitle, mData.Nickname, 225);
        mIcon.TextureName = mData.portrait_url;
	}

    /// <summary>
    /// Uses the data from the last SetInfo call.
    /// </summary>
    void Ok(){
		InviteSendWindow.Self.Show(mData);
	}

	void Click(){
		AddFriendWindow.Self.SetDetailInfo(mData);
	}
    
}
