/*
 * Loads the tip table once, from tab-separated lines of id plus Korean, English and Chinese text,
 * and shuffles it. GetText returns the entry at a given index in the current StringTable language,
 * loading the table first if needed. Because of the shuffle, the same index gives a different tip
 * from one session to the next.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public static class TipTexts
{
	public class Item
	{
		public int sid;
		public string textKr;
		public string textEng;
		public string textChn;
	}
	
	public static List<Item> texts = new List<Item>();
	static int cursor = 0;
	static bool loaded = false;
	public static void Init()
	{
		if (!loaded)
		{
			TextReader tr = Helper.LoadTextAsset("Tables/Tips");
			
			
			string line;
			while ((line = tr.ReadLine()) != null)
			{
				// Empty lines are skipped. Other lines need four tab-separated fields with an
				// integer id first, or parsing throws.
				if (line.Length > 0)
				{
					var token = line.Split('\t');

					var item = new Item();
					item.sid = int.Parse(token[0]);
					// The two-character sequence "/n" in the table becomes a real line break.
					item.textKr = token[1].Trim().Replace("/n", "\n").Trim();
					item.textEng = token[2].Trim().Replace("/n", "\n").Trim();
					item.textChn = token[3].Trim().Replace("/n", "\n").Trim();
				


					texts.Add(item);
				}
			}
			
			// Shuffled once after loading; later calls reuse this order.
			CCUtil.Shuffle(texts);
			
			cursor = 0;
			loaded = true;
		}
	}
	
	public static string GetText(int baseIndex = 0)
	{
		if (!loaded)
			Init();
		
		// Korean is the default for any language value not listed in the switch.
		var s = texts[baseIndex].textKr;
        switch (StringTable.Language)
        {
            case StringTable.TYPE.KOR: s = texts[baseIndex].textKr; break;
            case StringTable.TYPE.ENG: s = texts[baseIndex].textEng; break;
            case StringTable.TYPE.CN : s = texts[baseIndex].textChn; break;
        }
		cursor = (cursor + 1) % (texts.Count-baseIndex);
		return s;
	}
}
