/// <summary>
/// A plain record of four int fields with no behaviour.
/// </summary>
public class UserAttendanceData
{
	public int getDay;
	public int cleanWeek;
	public int isSpecial;
	public int timestamp;
}
