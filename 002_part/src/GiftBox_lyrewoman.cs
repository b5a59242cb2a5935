/// <summary>
/// Buy shows an already-bought notice if GiftBagsState[21] is "1"; otherwise it hides and pays gift
/// bag 15 through RollManager. Disabling clears IsRandomPrize.
/// </summary>
public class GiftBox_lyrewoman : PopupWindow
{
	public static GiftBox_lyrewoman Self = null;
	public bool lyrewomens;

	void Awake()
	{
		Self = this;
	}

	void Buy()
	{
		if (NetModuleLocal.db.GiftBagsState[21].Equals("1"))
		{
			SysDlg_OK.Push("该礼包已购买", string.Empty, "确定", null, 0, SysDlg.TimeoutAction.Yes);
			return;
		}
		Hide();
		RollManager.Instance.payGiftBag(15, SRPayManager.PayType.GiftBox_LyreWoman);
	}

	void OnDisable()
	{
		RollManager.Instance.IsRandomPrize = false;
	}
}
