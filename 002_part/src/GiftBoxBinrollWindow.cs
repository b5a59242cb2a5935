/// <summary>
/// Buy shows an already-bought notice if GiftBagsState[4] is "1"; otherwise it hides and pays gift
/// bag 17 through RollManager. Disabling clears IsRandomPrize.
/// </summary>
public class GiftBoxBinrollWindow : PopupWindow
{
	public static GiftBoxBinrollWindow Self = null;
	public bool binroll;

	void Awake()
	{
		Self = this;
	}

	void Buy()
	{
		if (NetModuleLocal.db.GiftBagsState[4].Equals("1"))
		{
			SysDlg_OK.Push("该礼包已购买", string.Empty, "确定", null, 0, SysDlg.TimeoutAction.Yes);
			return;
		}
		Hide();
		RollManager.Instance.payGiftBag(17, SRPayManager.PayType.GiftBox_binroll);
	}

	void OnDisable()
	{
		RollManager.Instance.IsRandomPrize = false;
	}
}
