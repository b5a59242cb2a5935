/*
 * Shows an estimated national ranking worked out from the locally stored high score, and how many
 * places it rose since the first estimate, which is saved as the baseline. Awake caches the labels
 * and tweener, publishes Self and hides the panel. Show refreshes the numbers, OK animates the
 * panel out, and Hide closes it at once and continues the result window's Ok chain.
 */
using UnityEngine;
public class Rankingup : MonoBehaviour
{
	public static Rankingup Self = null;
	
	private UILabel mRankingNumber;
	private UILabel mRanking;
	private UILabel mHighSocre;
	private UITweener mTweener;
	private int ranking;
	private int rankcount = 299999;
	
	// Use this for initialization
	void Awake()
	{
		Transform t = transform;
		
		mRankingNumber = t.FindChild("info/rankingnumber").GetComponent<UILabel>();
		mRanking = t.FindChild("info/shangsheng/ranking").GetComponent<UILabel>();
		mHighSocre = t.FindChild("info/highscore").GetComponent<UILabel>();
		mTweener = this.GetComponent<UITweener>();
		Self = this;
		HideTrue();
	}
	
	public void Show()
	{
		this.gameObject.SetActive(true);
		// An earlier OK's fade is stopped and set back to full alpha.
		TweenAlpha fade = GetComponent<TweenAlpha>();
		if(fade != null)
		{
			fade.enabled = false;
			fade.Reset();
		}
		Ranking();
		mHighSocre.text = string.Format("{0}分", NetModuleLocal.db.Highscore);
	}
	
	private void Ranking()
	{
		// Score bands pick the formula. For non-VIP scores above 1,000,000, a score of 1,500,000
		// gives 500,000/10,000 = 50 and a rank of 2000-50 = 1950.
		if(NetModuleLocal.db.Highscore > 1000000 && NetModuleLocal.db.IsVip == 0)
		{
			int a = NetModuleLocal.db.Highscore;
			a = (a - 1000000)/10000;
			mRankingNumber.text = string.Format("{0}", (2000-a));
			ranking = (2000-a);
		}
		
		// For VIP scores above 3,000,000, a score of 4,000,000 gives 2 steps of 500,000 and a rank
		// of 8. Any result of 3 or less is held at 3.
		if(NetModuleLocal.db.Highscore > 3000000 && NetModuleLocal.db.IsVip == 1)
		{
			int a = NetModuleLocal.db.Highscore;
			a = (a - 3000000)/500000;
			mRankingNumber.text = string.Format("{0}", (10-a));
			ranking = (10-a);
			if(ranking <= 3)
			{
				ranking = 3;
				mRankingNumber.text = string.Format("{0}", 3);
			}
		}
		
		// For VIP scores between 1,000,000 and 3,000,000, a score of 2,000,000 gives 1000 and a
		// rank of 2000-1000+10 = 1010.
		if(NetModuleLocal.db.Highscore > 1000000 && NetModuleLocal.db.Highscore <= 3000000 && NetModuleLocal.db.IsVip == 1)
		{
			int a = NetModuleLocal.db.Highscore;
			a = (a - 1000000)/1000;
			mRankingNumber.text = string.Format("{0}", (2000-a+10));
			ranking = (2000-a+10);
		}
		// This band applies to VIP and non-VIP players alike. In integer math 500,000*5/90 is
		// 27,777, which gives 50000-27777+2010 = 24233.
		if(NetModuleLocal.db.Highscore > 100000 && NetModuleLocal.db.Highscore <= 1000000)
		{
			int a = NetModuleLocal.db.Highscore;
			a = a*5/90;
			mRankingNumber.text = string.Format("{0}", (50000-a+2010));
			ranking = (50000-a+2010);
		}
		// Here 40,000*25/10 is 100,000, which gives 299999-100000 = 199999. A negative score
		// matches no band and keeps the previous ranking.
		if(NetModuleLocal.db.Highscore >= 0 && NetModuleLocal.db.Highscore <= 100000)
		{
			int a = NetModuleLocal.db.Highscore;
			a = a*25/10;
			mRankingNumber.text = string.Format("{0}", (rankcount-a));
			ranking = (rankcount-a);
		}
		
		
		// A stored Ranking of 0 means there is no baseline yet, so the rise is measured from
		// 300000 and the estimate is saved. Later calls measure from that saved value, which this
		// method does not change again.
		if(NetModuleLocal.db.Ranking == 0)
		{
			mRanking.text = string.Format("{0}", (300000-ranking));
			NetModuleLocal.db.Ranking = ranking;
			NetModuleLocal.db.Save();
		}
		else
		{
			mRanking.text = string.Format("{0}", (NetModuleLocal.db.Ranking-ranking));
		}
	}
	
	private void HideTrue()
	{
		this.gameObject.SetActive(false);
	}
	
	private void OK()
	{
		// The reverse play of the existing tweener ends in HideTrue; the TweenAlpha, added at the
		// first OK and reused after, fades over 0.3 s alongside it.
		mTweener.eventReceiver = gameObject;
		mTweener.callWhenFinished = "HideTrue";
		mTweener.Play(false);
		
		TweenAlpha ta = gameObject.GetComponent<TweenAlpha>();
		if(ta == null)
			ta = gameObject.AddComponent<TweenAlpha>();
		ta.method = UITweener.Method.EaseInOut;
		ta.delay = 0.0f;
		ta.duration = 0.3f;
		ta.from = 1f;
		ta.to = 0.0f;
		ta.Reset();
		ta.Play (true);
	}
	
	private void Hide()
	{
		HideTrue();
		ResultWindow.Self.Ok();
	}
}
