using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Assets loaded from Resources, kept by path. ReloadData drops them so later loads read afresh.
/// </summary>
public static class CCResourceDB
{
	static Dictionary<string, Object> mAssets = new Dictionary<string, Object>();

	public static Object Load(string path)
	{
		Object asset;
		if (!mAssets.TryGetValue(path, out asset) || asset == null)
		{
			asset = Resources.Load(path, typeof(GameObject));
			mAssets[path] = asset;
		}
		return asset;
	}

	public static void ReloadData()
	{
		mAssets.Clear();
	}
}
