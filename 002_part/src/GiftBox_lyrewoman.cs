public class GiftBox_lyrewoman : PopupWindow
{
	public static GiftBox_lyrewoman Self = null;
	public bool lyrewomens;

	void Awake()
	{
		Self = this;
	}
}
