public class NoticeData
{
	/// <summary>
	/// State of a notice, held by NoticeDataInfo.state; no value is named by the code.
	/// </summary>
	public enum NoticeState
	{
	}
}
