public class LevelUpWindow : PopupWindow
{
	public static LevelUpWindow Self = null;

	void Awake()
	{
		Self = this;
	}
}
