using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Row of the friend board on the ready menu. The board holds at most eight entries (seven friends
/// and the player), so each row keeps one entry: the rows take the entries in the order they start.
/// </summary>
public class FriendSlot : MonoBehaviour
{
	LBSlot mInfo = null;

	UISprite BG;
	UILabel mName;
	UILabel mScore;
	UISprite mPhoto;
	UILabel mRanking;

	static List<FriendSlot> mSlots;
	int mIndex;

	void OnLevelWasLoaded(int level)
	{
		mSlots = null;
	}

	void Awake()
	{
		Transform t = transform;
		BG = t.FindChild("BG").GetComponent<UISprite>();
		mName = t.FindChild("Info/Name").GetComponent<UILabel>();
		mScore = t.FindChild("Info/Score").GetComponent<UILabel>();
		mPhoto = t.FindChild("Info/Sprite").GetComponent<UISprite>();
		mRanking = t.FindChild("Info/Ranking").GetComponent<UILabel>();
	}

	void Start()
	{
		if (mSlots == null)
		{
			mSlots = new List<FriendSlot>();
		}
		mIndex = mSlots.Count;
		mSlots.Add(this);
		Reset();
	}

	public static void ResetAll()
	{
		if (mSlots != null)
		{
			for (int i = 0; i < mSlots.Count; ++i)
			{
				mSlots[i].Reset();
			}
		}
	}

	void Reset()
	{
		List<LBSlot> board = SRUserData.Instance.mFirendLBData;
		// Rows past the end of the board hide until a longer board comes.
		gameObject.SetActive(mIndex < board.Count);
		if (mIndex >= board.Count)
		{
			return;
		}
		mInfo = board[mIndex];
		mRanking.text = string.Format("{0} 名", mInfo.rank);
		Helper.SetUILabelText(ref mName, mInfo.name, 190);
		mScore.text = string.Format("{0:N0}", mInfo.highscore);
		mPhoto.spriteName = "player_head_" + mInfo.headIcon;
		BG.spriteName = mIndex % 2 == 0 ? "ranking_sell" : "ranking_sell02";
		if (mInfo.gameid == SRUserData.Instance.UserGameId)
		{
			BG.spriteName = "add_bg_lb_self";
		}
	}

	// The friend on the ready menu, with the buttons that send to them.
	void SetDetailInfo()
	{
		OutGameManager.Instance.SetFriendDetail(mInfo);
	}

	// The profile: the player's own row edits the name and avatar, a friend's row can delete the friend.
	void ShowInfo()
	{
		SRPlayerInfoWindow.Self.Show(mInfo);
	}
}
