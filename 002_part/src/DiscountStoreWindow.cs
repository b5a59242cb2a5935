/// <summary>
/// Opened once when the player first reaches level 5, 10 or 15 (OutGameManager).
/// </summary>
public class DiscountStoreWindow : PopupWindow
{
	public static DiscountStoreWindow Self = null;
	UILabel mLevel;

	void Awake()
	{
		Self = this;
		mLevel = transform.FindChild("Level").GetComponent<UILabel>();
	}

	public void Show(int level)
	{
		mLevel.text = "LV." + level;
		Show();
	}
}
