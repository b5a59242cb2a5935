public class CreateUserWindow : PopupWindow
{
	public static CreateUserWindow Self = null;
	public int m_SelHeadId;

	void Awake()
	{
		Self = this;
	}

	public void SelHead(int headId)
	{
		m_SelHeadId = headId;
	}
}
