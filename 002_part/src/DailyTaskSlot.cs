/*
 * A plain record of one daily task: its id, type, texts, counts, finished flag and gift list.
 */
using System.Collections.Generic;

public class DailyTaskSlot
{
	public string taskId;
	public int taskCount;
	public string taskType;
	public string desc;
	public string rewardDesc;
	public int nowcount;
	public int maxcount;
	public bool isFinished;
	public List<SRGiftClass> reward = new List<SRGiftClass>();
}
