/*
 * Loads a tab-separated string table into one id-to-text dictionary per language, then serves
 * lookups for the current language. Get loads the table lazily on its first call and returns null
 * for an unknown id.
 */
using UnityEngine;
using System;

using System.IO;
using System.Collections.Generic;

public class StringTable
{
	public enum TYPE
	{
		KOR,
		ENG,
		Jap,
		CN,
		MAX
	}

	private static Dictionary<int, string>[] mStrings;
	private static TYPE mType = TYPE.CN;

	public static TYPE Language
	{
		set
		{
			if (value != mType)
			{
				mType = value;
			}
		}
		get { return mType; }
	}

	// string load
	public static string Load()
	{
		string sError = string.Empty;
		try
		{
			mStrings = new Dictionary<int, string>[(int)TYPE.MAX];

			StringReader sr = Helper.LoadTextAsset("Tables/STRING");

			for (int i = 0; i < mStrings.Length; ++i)
			{
				mStrings[i] = new Dictionary<int, string>();
			}

			string line;

			while ((line = sr.ReadLine()) != null)
			{
				// Each line holds an id followed by one column per language in enum order; a short
				// line or a duplicate id throws, and Load returns the exception text, leaving a
				// partly filled table.
				string[] strValue = line.Split('\t');

				for (int i = 0; i < mStrings.Length; ++i) {
					mStrings[i].Add(int.Parse(strValue[0]), strValue[i+1]);
				}
			}
		}
		catch (Exception exception)
		{
			sError = exception.ToString();
		}
		return sError;
	}

	public static string Get(int id)
	{
		if (mStrings == null)
		{
			Load();
		}
		string result;
		mStrings[(int) mType].TryGetValue(id, out result);
		return result;
	}

	public static void SetType(TYPE type)
	{
		mType = type;
	}
}
