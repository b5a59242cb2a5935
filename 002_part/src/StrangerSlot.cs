/// <summary>
/// A player who is not a friend yet, as listed by the near-people list or the search.
/// </summary>
public class StrangerSlot
{
	public string uid;
	public string gameid;
	public string name;
	public int lv;
	public int headIcon;
}
