public class CandymonBookWindow : PopupWindow
{
	public static CandymonBookWindow Self = null;

	void Awake()
	{
		Self = this;
	}

	public void SetData(SysTable.PARTNER data)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
