/*
 * Compares the player's score, head icon and rank with one friend's leaderboard slot. The slot
 * must be assigned to fInfo before Show fills the labels and reveals the window. Hide then hands
 * control back to the result window's Ok chain.
 */
using UnityEngine;
public class RankingUpWindow : MonoBehaviour
{
	public UISprite myhead;
	public UISprite friendhead;
	public UILabel myscore;
	public UILabel friendscore;
	public UILabel myRank;
	public UILabel friendRank;
	private UILabel friendname;
	public static RankingUpWindow Instance;
	
	public LBSlot mInfo;
	public LBSlot fInfo;
	private UITweener mTweener;
	
	// Use this for initialization
	void Start ()
	{
		Transform t = transform;
		this.friendscore = t.FindChild("MfriendScore").GetComponent<UILabel>();
		this.friendname = t.FindChild("friendName").GetComponent<UILabel>();
		this.friendhead = t.FindChild("friendPhoto").GetComponent<UISprite>();
		this.myRank = t.FindChild("MyRank").GetComponent<UILabel>();
		this.friendRank = t.FindChild("friendRank").GetComponent<UILabel>();
		this.myscore = t.FindChild("MyScore").GetComponent<UILabel>();
		this.myhead = t.FindChild("MyPhoto").GetComponent<UISprite>();
		// Awake has already published Instance, so the window can stay inactive until Show is
		// called.
		this.gameObject.SetActive(false);
	}
	
	void Awake()
	{
		Instance = this;
	}
	
	public void Show()
	{
		// A head id of 0 falls back to the sprite player_head_1.
		int _friendHeadid = fInfo.headIcon == 0? 1 : fInfo.headIcon;
		friendscore.text = string.Format("{0:N0}", fInfo.highscore);
		friendname.text = fInfo.name;
		friendhead.spriteName = "player_head_"+_friendHeadid;
		friendRank.text = ""+(fInfo.rank+1);
		
		int _myheadid = SRUserData.Instance.UserHeadId == 0? 1 : SRUserData.Instance.UserHeadId;
		myscore.text = string.Format("{0:N0}", Account.Instance.HighScore);
		myhead.spriteName = "player_head_"+_myheadid;
		// Both ranks come from the friend's slot: a rank of 4 shows 5 for the friend and 4 for the
		// player.
		myRank.text = ""+fInfo.rank;
		this.gameObject.SetActive(true);
	}
	
	private void Hide()
	{
		gameObject.SetActive(false);
		ResultWindow.Self.Ok();
	}
}
