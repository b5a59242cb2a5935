using System.Collections.Generic;

/// <summary>
/// The rewards of one attendance day.
/// </summary>
public class AttendanceRewardArrs
{
	public List<AttendanceRewardData> mRewardList = new List<AttendanceRewardData>();
}
