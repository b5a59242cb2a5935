/// <summary>
/// Buy shows an already-bought notice when mIsVIP is 1; otherwise it hides and starts the VIP
/// payment.
/// </summary>
public class GiftBoxVipWindow : PopupWindow
{
	public static GiftBoxVipWindow Self = null;

	void Awake()
	{
		Self = this;
	}

	void Buy()
	{
		if (SRUserData.Instance.mIsVIP == 1)
		{
			SysDlg_OK.Push("该礼包已购买", string.Empty, "确定", null, 0, SysDlg.TimeoutAction.Yes);
			return;
		}
		Hide();
		SRPayManager.Instance.StartPay(SRPayManager.PayType.GiftBox_vip);
	}
}
