/// <summary>
/// The player's progress in one event, matched to DataEventInfo by idx.
/// </summary>
public class MyEventInfo
{
	public int idx;
	public bool iscomplete;
	public int state;
}
