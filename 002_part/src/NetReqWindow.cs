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
		Hide();
		if (NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
		{
			return;
		}
		Account.Instance.InviteFriends = ((InvitedFriendList2Res)rar.Res).InviteFriends;
		InviteFriendSlot.UpdateList(Account.Instance.InviteFriends);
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

	public void OnPlayResult(NFUN.ReqAndRes rar)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void OnInviteFriend(NFUN.ReqAndRes rar)
	{
		Hide();
		if (NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
		{
			return;
		}
		SendOkWindow.Self.Show("已发送好友邀请");
	}

	public void OnSetMsgBlock(NFUN.ReqAndRes rar)
	{
		Hide();
		if (NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
		{
			return;
		}
		Account.Instance.MyInfo.friendblocktype = ((SetMsgBlockReq)rar.Req).friendblocktype;
	}
}
