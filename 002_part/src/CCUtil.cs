using System.Collections.Generic;
using UnityEngine;

public static class CCUtil
{
	/// <summary>
	/// Frees unused assets and collects garbage, between scenes.
	/// </summary>
	public static void SweepGarbages()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	public static void Shuffle<T>(List<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			T t = list[i];
			list[i] = list[j];
			list[j] = t;
		}
	}
}
