/// <summary>
/// Buy shows an already-bought notice if GiftBagsState[0] is "1"; otherwise it hides and starts the
/// new-player payment.
/// </summary>
public class GiftBoxNewplayerWindow : PopupWindow
{
	public static GiftBoxNewplayerWindow Self = null;

	void Awake()
	{
		Self = this;
	}

	void Buy()
	{
		if (NetModuleLocal.db.GiftBagsState[0].Equals("1"))
		{
			SysDlg_OK.Push("该礼包已购买", string.Empty, "确定", null, 0, SysDlg.TimeoutAction.Yes);
			return;
		}
		Hide();
		SRPayManager.Instance.StartPay(SRPayManager.PayType.GiftBox_NewPlayer);
	}
}
