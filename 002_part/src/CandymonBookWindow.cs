/// <summary>
/// One pet of the pet book: its name and class.
/// </summary>
public class CandymonBookWindow : PopupWindow
{
	public static CandymonBookWindow Self = null;
	UILabel mName;
	UISprite mClassIcon;

	void Awake()
	{
		Self = this;
		mName = transform.FindChild("Name").GetComponent<UILabel>();
		mClassIcon = transform.FindChild("ClassIcon").GetComponent<UISprite>();
	}

	public void SetData(SysTable.PARTNER data)
	{
		mName.text = data.Name;
		mClassIcon.spriteName = Helper.GetClassIconName(data.PartnerClass);
		Show();
	}
}
