using UnityEngine;

/// <summary>
/// The "waiting for the server" cover, shown while a request is out. The scenes that send requests
/// (OutGame, InGame) each hold one; scenes without it (the Gate) leave Self null, which NetConn and
/// NetUtil allow for.
/// </summary>
public class NetReqWindow : MonoBehaviour
{
	public static NetReqWindow Self = null;

	public bool shown
	{
		get { return gameObject.activeSelf; }
	}

	void Awake()
	{
		Self = this;
		Hide();
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public static void Request(Protocol.Protocol req, NetConn.HandlerFunc action, bool alone = false)
	{
		Self.Show();
		NetConn.Request(req, action, alone);
	}

	public void OnSelectCharacter(NFUN.ReqAndRes rar)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void OnSetNextCharacterReq(NFUN.ReqAndRes rar)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void OnInvitedFriendList(NFUN.ReqAndRes rar)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void OnReview(NFUN.ReqAndRes rar)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void OnEventDone(NFUN.ReqAndRes rar)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void OnEnterGame(NFUN.ReqAndRes rar)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void OnBuyAbility(NFUN.ReqAndRes rar)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void OnBuyBoosterItem(NFUN.ReqAndRes rar)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void OnBuyRandomBoosterItem(NFUN.ReqAndRes rar)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void OnBuyCharacter(NFUN.ReqAndRes rar)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void OnDrawCandymon(NFUN.ReqAndRes rar)
	{
		throw new System.NotImplementedException("skeleton");
	}

	/// <summary>
	/// The run's result is saved: the account takes the server's totals, ResultWindow learns of a
	/// level-up and the rank, and shows.
	/// </summary>
	public void OnPlayResult(NFUN.ReqAndRes rar)
	{
		Hide();
		if (NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
			return;
		PlayResultRes res = rar.Res as PlayResultRes;
		Account account = Account.Instance;
		if (res.Level > account.Level)
		{
			ResultWindow.Self.mLevelUp = true;
			account.ShowLevelup = true;
		}
		account.MyInfo.Level = res.Level;
		account.MyInfo.Exp = res.MyExp;
		account.SetCoin(res.MyCoin);
		account.SetDiamond(res.MyDiamond);
		account.SetFortunePoint(res.MyFortunePoint);
		account.AddPlayFPoint += res.BestScoreFPoint + res.WeekBestScoreFPoint + res.WinRewardFoutunePoints;
		ResultWindow.Self.mRank = res.Rank;
		ResultWindow.Self.Show();
	}

	public void OnInviteFriend(NFUN.ReqAndRes rar)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void OnSetMsgBlock(NFUN.ReqAndRes rar)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
