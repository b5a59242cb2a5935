/*
 * Fills a weekly ranking reward popup: up to three ranker rows from a server response, sorted by
 * rank, plus the player's own rank, name, score and photo. Show hides all rows, sorts the response
 * list in place and fills one row per entry; Ok later adds the reward fortune points kept from
 * that response to OutGameManager and hides.
 */
using System;
using UnityEngine;


using Network;


public class WeekRankWindow : PopupWindow
{
	public static WeekRankWindow Self = null;
	UILabel[] mNames;
	UILabel[] mScores;
	GameObject[] mRankIcons;
	GameObject[] mFrames;
	
	UIProfileImage[] mPhotos;
	
	UILabel mMyRank;
	UILabel mMyName;
	UILabel mMyScore;
	UIProfileImage mMyPhoto;
	
	UILabel mFPoint;
	
	void Awake()
	{
		Self = this;
		Transform t = transform;
		
		// Row arrays hold three entries, found by children named with suffixes 1 to 3; the
		// response list is therefore expected to have at most three entries.
		mNames = new UILabel[3];
		mScores = new UILabel[3];
		mRankIcons = new GameObject[3];
		mFrames = new GameObject[3];
		mPhotos = new UIProfileImage[3];
		for(int i = 0; i < 3; ++i){
			int no = i + 1;
			mNames[i] = t.FindChild("Name" + no).GetComponent<UILabel>();
			mScores[i] = t.FindChild("Score" + no).GetComponent<UILabel>();
			mRankIcons[i] = t.FindChild("RankIcon" + no).gameObject;
			mPhotos[i] = t.FindChild("Photo" + no).GetComponent<UIProfileImage>();
			mFrames[i] = t.FindChild("Frame" + no).gameObject;
		}
		mMyRank = t.FindChild("Rank").GetComponent<UILabel>();
		mMyName = t.FindChild("MyInfo/Name").GetComponent<UILabel>();
		mMyScore = t.FindChild("MyInfo/Score").GetComponent<UILabel>();
		mMyPhoto = t.FindChild("MyInfo/Photo").GetComponent<UIProfileImage>();
		
		mFPoint = t.FindChild("FPoint").GetComponent<UILabel>();
	}
	
	protected override void Start()
	{
		mZ = -50.0f;
		base.Start();
	}
	
	/// <summary>
	/// Ascending by rank: ranks 2 and 5 give -1, so rank 2 comes first.
	/// </summary>
	public static int SortByRank(WeekRankRewardInfo a, WeekRankRewardInfo b)
	{
		if(a.rank == b.rank) return 0;
		if(a.rank < b.rank) return -1;
		return 1;
	}
	
	/// <summary>
	/// Name and photo are only filled when the ranker is a friend; otherwise they are left empty.
	/// </summary>
	void SetRanker(int index, WeekRankRewardRes res)
	{
		mNames[index].gameObject.SetActive(true);
		mScores[index].gameObject.SetActive(true);
		mRankIcons[index].SetActive(true);
		mPhotos[index].gameObject.SetActive(true);
		mFrames[index].SetActive(true);
		
		//to get a user name
		FriendInfo friend = Account.Instance.FindFriend(res.weekRankRewardInfoList[index].suid);
		// Non-friends get no name or photo; the photo is cleared before the portrait check so a
		// row reused from an earlier Show loses its old picture.
		if(friend != null){
			Helper.SetUILabelText(ref mNames[index], friend.Nickname, 90);
			mPhotos[index].TextureName = string.Empty;
			if(Helper.IsShowPortrait(friend) == true){
				mPhotos[index].TextureName = friend.portrait_url;
			}
		}
		else{
			mNames[index].text = string.Empty;
			mPhotos[index].TextureName = string.Empty;
		}
		
		// N0 adds group separators and no decimals, e.g. 1234567 as 1,234,567 under an en-US
		// culture.
		mScores[index].text = string.Format("{0:N0}", res.weekRankRewardInfoList[index].score);
	}
	public void Show(WeekRankRewardRes res)
	{
		base.Show();
		// Every row starts hidden, so rows beyond the list's count stay hidden.
		for(int i = 0; i < 3; ++i){
			mNames[i].gameObject.SetActive(false);
			mScores[i].gameObject.SetActive(false);
			mRankIcons[i].SetActive(false);
			mPhotos[i].gameObject.SetActive(false);
			mFrames[i].SetActive(false);
		}
		if(res.weekRankRewardInfoList != null){
			//sort
			res.weekRankRewardInfoList.Sort(SortByRank);
			for(int i = 0; i < res.weekRankRewardInfoList.Count; ++i){
				SetRanker(i, res);
			}
		}
		//set my rank
		mMyRank.text = string.Format("{0}e", res.myRank);
		
		mMyName.text = Account.Instance.MyInfo.Nickname;
		
		mMyScore.text = string.Format("{0:N0}", res.myHighScore);
		mMyPhoto.TextureName = Account.Instance.PortraitUrl;
		mFPoint.text = string.Format("{0:N0}", res.addFortunePoint);
		// Kept for Ok, which adds it each time it runs.
		mAddDFPoint = res.addFortunePoint;
	}
	int mAddDFPoint = 0;
	
	void Boast()
	{
		BoastSendWindowFromOutGame.Self.Show();
	}
	
	void Ok()
	{
		OutGameManager.Instance.AddFPoint += mAddDFPoint;
		
		Hide();
	}
}
