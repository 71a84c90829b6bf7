// Stand-in for Unity's PlayerPrefs, written for this project: kept in one file under Host.PersistentDataPath, written on each change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Host.PersistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Load()
		{
			values.Clear();
			loadedFrom = FilePath;
			if (!File.Exists(loadedFrom))
				return;
			foreach (string line in File.ReadAllLines(loadedFrom))
			{
				string[] p = line.Split('\t');
				string key = Unescape(p[1]), text = Unescape(p[2]);
				values[key] = p[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture) : (object)text;
			}
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (loadedFrom != FilePath)
					Load();
				return values;
			}
		}

		public static void Save()
		{
			Directory.CreateDirectory(Host.PersistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(kv =>
				(kv.Value is int ? "i" : "s") + "\t" + Escape(kv.Key) + "\t" + Escape(string.Format(CultureInfo.InvariantCulture, "{0}", kv.Value))));
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s) { return System.Text.RegularExpressions.Regex.Unescape(s); }

		/// <summary>
		/// Each set or delete rewrites the whole file at once, while Unity keeps changes in memory
		/// until Save or application quit.
		/// </summary>
		static void Set(string key, object value)
		{
			Values[key] = value;
			Save();
		}
		static T Get<T>(string key, T fallback) { return Values.TryGetValue(key, out object v) && v is T t ? t : fallback; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}
	}
}
