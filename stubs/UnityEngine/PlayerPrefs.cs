// Stand-in for the Unity engine: player preferences, kept in a file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> sValues = new Dictionary<string, object>();

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return sValues.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return sValues.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return sValues.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			sValues[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			sValues[key] = value;
		}

		public static void SetString(string key, string value)
		{
			sValues[key] = value ?? "";
		}

		public static bool HasKey(string key)
		{
			return sValues.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			sValues.Clear();
		}

		// One line a key: type, key and value, tab-separated, key and value percent-encoded.
		public static void Save()
		{
			if (Application.persistentDataPath == null)
				return;
			var sb = new StringBuilder();
			foreach (var p in sValues)
			{
				string type = p.Value is int ? "i" : p.Value is float ? "f" : "s";
				string text = p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(p.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Uri.EscapeDataString(p.Key)).Append('\t').Append(Uri.EscapeDataString(text)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString());
		}

		internal static void Load()
		{
			sValues.Clear();
			if (!File.Exists(FilePath))
				return;
			foreach (string line in File.ReadAllText(FilePath).Split('\n'))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				string key = Uri.UnescapeDataString(parts[1]), text = Uri.UnescapeDataString(parts[2]);
				if (parts[0] == "i")
					sValues[key] = int.Parse(text, CultureInfo.InvariantCulture);
				else if (parts[0] == "f")
					sValues[key] = float.Parse(text, CultureInfo.InvariantCulture);
				else
					sValues[key] = text;
			}
		}
	}
}
