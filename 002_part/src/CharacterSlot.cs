using System.Collections.Generic;
using UnityEngine;

public class CharacterSlot : MonoBehaviour
{
	public static List<SysTable.CHARACTER> mDatas = new List<SysTable.CHARACTER>();
	public static int IndexOffset;

	public static void SetData(SysTable.CHARACTER data)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public static void ClearDatas()
	{
		throw new System.NotImplementedException("skeleton");
	}

	public static void SortData()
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

	public static float GetScrollPosition(int sid)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
