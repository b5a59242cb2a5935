/// <summary>
/// One attendance reward: a type string and a count, both set by the constructor.
/// </summary>
public class AttendanceRewardData
{
	public string type;
	public int count;

	public AttendanceRewardData(string _type, int _count)
	{
		type = _type;
		count = _count;
	}
}
