using System.Collections.Generic;
using UnityEngine;

public class PartnerSlot : MonoBehaviour
{
	public static List<PartnerSlotData> mDatas = new List<PartnerSlotData>();

	public static void SetData(SysTable.PARTNER data, AHCandymonInfo info)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public static void ClearDatas()
	{
		throw new System.NotImplementedException("skeleton");
	}

	public static void Sort(int sortOrder)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public static void ResetSlots()
	{
		throw new System.NotImplementedException("skeleton");
	}

	public static void Show()
	{
		throw new System.NotImplementedException("skeleton");
	}

	public static void Hide()
	{
		throw new System.NotImplementedException("skeleton");
	}
}
