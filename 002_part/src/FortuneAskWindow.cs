public class FortuneAskWindow : PopupWindow
{
	public static FortuneAskWindow Self = null;

	void Awake()
	{
		Self = this;
	}

	/// <summary>
	/// Draws a fortune candy; the reply names a partner, as a candy ball draw's does.
	/// </summary>
	public void Pick()
	{
		Hide();
		NetReqWindow.Request(new DrawFortuneCandyReq(), OnDrawFortuneCandy);
	}

	void OnDrawFortuneCandy(NFUN.ReqAndRes rar)
	{
		NetReqWindow.Self.Hide();
		if (NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
		{
			return;
		}
		NetModuleLocal.db.AddCandyMonster((rar.Res as DrawFortuneCandyRes).FortuneCandySid);
		OutGameManager.Instance.SetPartnerList();
	}
}
