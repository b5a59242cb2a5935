/*
 * Pairs a notice index with its NoticeData.NoticeState.
 */
using UnityEngine;

public class NoticeDataInfo{

	public int idx;
	public NoticeData.NoticeState state;
}
