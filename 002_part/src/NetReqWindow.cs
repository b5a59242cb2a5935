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
		Hide();
		if (NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
		{
			return;
		}
		Account.Instance.MyInfo.UsedCharacterSid = ((SelectCharacterReq)rar.Req).Sid;
	}

	public void OnSetNextCharacterReq(NFUN.ReqAndRes rar)
	{
		if (NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
		{
			return;
		}
		Account.Instance.MyInfo.NextCharacterSid = ((SetNextCharacterRes)rar.Res).Sid;
	}

	public void OnInvitedFriendList(NFUN.ReqAndRes rar)
	{
		throw new System.NotImplementedException("skeleton");
	}

	/// <summary>
	/// The review reward is in; the store page opens for the review.
	/// </summary>
	public void OnReview(NFUN.ReqAndRes rar)
	{
		Hide();
		if (NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
		{
			return;
		}
		Account.Instance.SetCoin(((ReviewRes)rar.Res).MyCoin);
		Account.Instance.MyInfo.review = true;
		OutGameManager.Instance.SetCoin();
		Application.OpenURL("market://details?id=com.example.jellycoaster");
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

	public void OnPlayResult(NFUN.ReqAndRes rar)
	{
		throw new System.NotImplementedException("skeleton");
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
