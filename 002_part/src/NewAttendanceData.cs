/// <summary>
/// Held by SRUserData.mNewAttendanceData; nothing fills or reads it.
/// </summary>
public class NewAttendanceData
{
}
