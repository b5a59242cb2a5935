/*
 * Load reads the fifteen row types in a fixed order into mTables, keyed by row type, each table a
 * Dictionary from id to row. Datas, Count, TryGet and Get then look rows up, so Load must have run
 * first. Read parses every line of a table before it stores that table. Load stops at the first
 * exception and returns its message, or an empty string once every table is read. Tables read
 * before a failure stay loaded; the failing table and the later ones keep whatever an earlier Load
 * left, if anything.
 */
using UnityEngine;
using System;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Collections.Generic;

/// <summary>
/// The game's data tables. Each row class is read from the file of its name under Tables: one row a
/// line, tab-separated columns in the order of the class's fields, the id first; an array column
/// holds comma-separated values, an enum column the member's name.
/// </summary>
public static class SysTable
{
	public class CHARACTER
	{
		public int ID;
		public string Name;
		public string ModelName;
		public string CharacterClass;
		public int CharacterSkill;
		public string Condition;
		public int IsOpen;

		// A character with a condition text is not sold in the shop; the text tells how it is got.
		public bool OpenCondition(out string condition)
		{
			condition = Condition;
			return Condition.Length == 0;
		}
	}

	public class CHARACTERSKILL
	{
		public int ID;
		public string Desc;
		public float Value;
		public float ValueUp;
		// Coins to level up from level i (i = 0..9).
		public int[] C_upcostLv;

		/// <summary>
		/// The value grows linearly with level: with Value 10 and ValueUp 2, lv 1 gives 10, lv 3
		/// gives 14 and lv 0 gives 8.
		/// </summary>
		public float GetValue(int lv)
		{
			return Value + ValueUp * (lv - 1);
		}

		public string GetText(int lv)
		{
			// Desc is a composite format string whose {0} gets the value, formatted in the current
			// culture; a placeholder above {0} throws FormatException.
			return string.Format(Desc, GetValue(lv));
		}
	}

	public class PARTNER
	{
		public int ID;
		public string Name;
		public string ModelName;
		public string PartnerClass;
		public int Skill;
		public int CashCost;
	}

	public class PARTNERSKILL
	{
		public int ID;
		public int[] P_upcostLv;
	}

	public class AVILITY
	{
		public int ID;
		public float PointUp;
		public int PointUpCost;
		public float XpUp;
		public int XpUpCost;
		public float FeverTimeUp;
		public int FeverTimeUpCost;
		public float CandyPowerUp;
		public int CandyPowerUpCost;
	}

	public class BOOSTER
	{
		/// <summary>
		/// EXPx2 and EXPUP share 1, and LIFEPLUS and SHIELD share 5. Either name of a pair parses
		/// to the same value, and ToString of 1 or 5 may give either name.
		/// </summary>
		public enum TYPE
		{
			EXPx2 = 1,
			EXPUP = 1,
			ZETCOASTER = 2,
			WALKTAG = 3,
			ITEMTIMEUP = 4,
			LIFEPLUS = 5,
			SHIELD = 5,
			RANDOM = 6,
			CANDYPOWERPLUS = 7,
		}

		public int ID;
		public string Name;
		public int Cost;
		public int StringTableId;
	}

	public class RANDOMBOOSTER
	{
		public int ID;
		public string Name;
		// Where the effect comes from: 1 a CHARACTERSKILL (SourceID at SkillLv), 2 a BOOSTER (SourceID), 3 the row itself.
		public int SourceFile;
		public int SourceID;
		public int SkillLv;

		/// <summary>
		/// Looks SourceID up in CHARACTERSKILL whatever SourceFile says. It gives null when there
		/// is no such row and needs that table loaded.
		/// </summary>
		public CHARACTERSKILL CharacterSkill
		{
			get { return TryGet<CHARACTERSKILL>(SourceID); }
		}
	}

	public class CANDYBALL
	{
		public int ID;
		public int Cball_class;
		public int Cball_Prize;
	}

	public class ITEM
	{
		public int ID;
		public string PrefabName;
	}

	public class LEVEL
	{
		public int ID;
		public int XP;
		public int Lvbonus;
	}

	public class SHOP
	{
		public enum SHOP_TYPE
		{
			COIN,
			ENEGYCANDY,
		}

		public int ID;
		public SHOP_TYPE ShopType;
		public string Name;
		public int Count;
		public int Price;
	}

	public class DATACASH
	{
		public int ID;
		public string name;
		public string iconname;
		public int price;
		public int market_code;
	}

	public class HURDLE
	{
		public int ID;
		public int PointBroken;
		public string HurdleChangeCoin;
		public string HurdleChangeCandy;
		public int hurdle_dropcoinid;
		public int hurdle_dropcoin;
		public int hurdle_dropcandyid;
		public int hurdle_dropcandy;
	}

	// Keyed by the number of invited friends.
	public class INVITEREWARD
	{
		public enum TYPE
		{
			Coin,
			Item,
			Character,
			CandyMon,
			RandomItem,
			EnergyCandy,
			FortunePoint,
			Diamond,
		}

		public int ID;
		public TYPE reward_type;
		public int reward_id;
		public int reward_count;
		public string reward_name;
	}

	public class GiftBox
	{
		public int ID;
		public string SpriteName;
	}

	/// <summary>
	/// Holds one boxed Dictionary&lt;int, T&gt; per row type T; Read replaces the entry and Datas
	/// casts it back.
	/// </summary>
	static Dictionary<Type, object> mTables = new Dictionary<Type, object>();

	public static string Load()
	{
		try
		{
			Read<CHARACTER>();
			Read<CHARACTERSKILL>();
			Read<PARTNER>();
			Read<PARTNERSKILL>();
			Read<AVILITY>();
			Read<BOOSTER>();
			Read<RANDOMBOOSTER>();
			Read<CANDYBALL>();
			Read<ITEM>();
			Read<LEVEL>();
			Read<SHOP>();
			Read<DATACASH>();
			Read<HURDLE>();
			Read<INVITEREWARD>();
			Read<GiftBox>();
		}
		catch (Exception e)
		{
			return e.Message;
		}
		return string.Empty;
	}

	static void Read<T>() where T : new()
	{
		string name = typeof(T).Name;
		// For CHARACTER this asks for Tables/CHARACTER. A missing asset throws, so Load returns
		// the not-found message.
		TextAsset asset = DownloadableAssets.Get<TextAsset>("Tables/" + name);
		if (asset == null)
		{
			throw new Exception("Tables/" + name + " not found");
		}
		// Columns pair with these fields by index. Extra columns are ignored, and a line with
		// fewer columns throws IndexOutOfRangeException, which the catch below reports.
		FieldInfo[] fields = typeof(T).GetFields();
		Dictionary<int, T> rows = new Dictionary<int, T>();
		StringReader sr = new StringReader(asset.text);
		string line;
		while ((line = sr.ReadLine()) != null)
		{
			// Only empty lines are skipped. ReadLine drops the line ending, so a trailing blank
			// line or CRLF endings need no handling.
			if (line.Length == 0)
			{
				continue;
			}
			try
			{
				string[] cols = line.Split('\t');
				T row = new T();
				for (int i = 0; i < fields.Length; i++)
				{
					fields[i].SetValue(row, Parse(fields[i].FieldType, cols[i]));
				}
				// The first field must be an int, the row's id. A repeated id makes Add throw,
				// which fails the whole table.
				rows.Add((int)fields[0].GetValue(row), row);
			}
			catch (Exception e)
			{
				// Rewraps any row failure so the message names the table and the line, then the
				// parse error, as in LEVEL row "…": followed by that error.
				throw new Exception(string.Format("{0} row \"{1}\": {2}", name, line, e.Message));
			}
		}
		// The table is stored only after every line has parsed, so a failing table never replaces
		// the rows already held for T.
		mTables[typeof(T)] = rows;
	}

	static object Parse(Type type, string text)
	{
		if (type.IsArray)
		{
			// A column of "10,20,30" gives an int[] of three. An empty column splits into one
			// empty part, which throws for numeric elements.
			string[] parts = text.Split(',');
			Array values = Array.CreateInstance(type.GetElementType(), parts.Length);
			for (int i = 0; i < parts.Length; i++)
			{
				values.SetValue(Parse(type.GetElementType(), parts[i]), i);
			}
			return values;
		}
		if (type.IsEnum)
		{
			// Case-sensitive. The text may be a member name, or digits read as the underlying
			// value.
			return Enum.Parse(type, text);
		}
		// Uses the invariant culture, so "1.5" reads as 1.5 whatever the device locale; string
		// fields take the text unchanged.
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	public static Dictionary<int, T> Datas<T>()
	{
		// Throws KeyNotFoundException when Load never read T.
		return (Dictionary<int, T>)mTables[typeof(T)];
	}

	public static int Count<T>()
	{
		return Datas<T>().Count;
	}

	public static T TryGet<T>(int id) where T : class
	{
		T row;
		// A missing id leaves row at its default, null.
		Datas<T>().TryGetValue(id, out row);
		return row;
	}

	public static T Get<T>(int id) where T : class
	{
		T row = TryGet<T>(id);
		if (row == null)
		{
			// Only logs a warning: the caller still gets null and must check for it.
			Debug.LogWarning(typeof(T).Name + " " + id + " not in the table");
		}
		return row;
	}
}
