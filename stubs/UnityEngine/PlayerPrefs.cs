// Engine stand-in (UnityEngine): PlayerPrefs, kept in playerprefs.json under Application.persistentDataPath.
// Every change is written through, so a later run from the same folder sees it.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values = new Dictionary<string, string>();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		internal static void Load()
		{
			s_values = new Dictionary<string, string>();
			if (File.Exists(FilePath))
				s_values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? s_values;
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(s_values));
		}

		static void Set(string key, string typed) { s_values[key] = typed; Save(); }

		static bool TryGet(string key, char type, out string value)
		{
			value = null;
			if (!s_values.TryGetValue(key, out string v) || v.Length < 2 || v[0] != type) return false;
			value = v.Substring(2);
			return true;
		}

		public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s:" + value); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return TryGet(key, 'i', out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return TryGet(key, 'f', out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return TryGet(key, 's', out string v) ? v : defaultValue; }

		public static bool HasKey(string key) { return s_values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (s_values.Remove(key)) Save(); }
		public static void DeleteAll() { s_values.Clear(); Save(); }
	}
}
