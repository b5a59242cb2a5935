using System.Collections.Generic;
using UnityEngine;

public class CandymonBookSlot : MonoBehaviour
{
	public static List<SysTable.PARTNER> mDatas = new List<SysTable.PARTNER>();

	public static void SetDatas()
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
