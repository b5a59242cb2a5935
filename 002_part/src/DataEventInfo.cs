/*
 * An event's index, its start and end dates, and its condition.
 */
using System;

public class DataEventInfo
{
	public int idx;
	public DateTime startDate;
	public DateTime endDate;
	public eConditionType conditionType;
	public int conditionValue;
}
