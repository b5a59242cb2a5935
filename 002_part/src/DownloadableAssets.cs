using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

/// <summary>
/// Data assets that a patch may replace; read from the local resources.
/// </summary>
public static class DownloadableAssets
{
	static SortedDictionary<string, byte[]> mLocalFiles = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);

	public static T Get<T>(string path) where T : UnityEngine.Object
	{
		T asset = Resources.Load(path, typeof(T)) as T;
		TextAsset text = asset as TextAsset;
		if (text != null)
		{
			mLocalFiles[path] = text.bytes;
		}
		return asset;
	}

	// MD5 over the text assets read so far, in path order.
	public static string LocalFilesHash
	{
		get
		{
			MD5 md5 = MD5.Create();
			foreach (byte[] bytes in mLocalFiles.Values)
			{
				md5.TransformBlock(bytes, 0, bytes.Length, null, 0);
			}
			md5.TransformFinalBlock(new byte[0], 0, 0);
			return BitConverter.ToString(md5.Hash).Replace("-", string.Empty).ToLower();
		}
	}
}
