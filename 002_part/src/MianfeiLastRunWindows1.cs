/// <summary>
/// The free revive as offered to an owner of character 11.
/// </summary>
public class MianfeiLastRunWindows1 : MianFeiLastRunWindows
{
	public static new MianfeiLastRunWindows1 Instance = null;
	public static bool IsLastRuns;

	void Awake()
	{
		Instance = this;
	}
}
