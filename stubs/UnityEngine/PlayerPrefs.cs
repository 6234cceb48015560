// Stand-in for Unity's PlayerPrefs: kept in a JSON file named by the PLAYERPREFS_FILE environment
// setting (default "playerprefs.json" in the working folder), written on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string _path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") != null ? Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") : "playerprefs.json";
		static Dictionary<string, string> data;

		public static string path
		{
			get { return _path; }
			set
			{
				_path = value;
				data = null;
			}
		}

		static Dictionary<string, string> Data
		{
			get
			{
				if (data == null)
				{
					data = File.Exists(_path)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(_path))
						: new Dictionary<string, string>();
				}
				return data;
			}
		}

		static void Set(string key, string typedValue)
		{
			Data[key] = typedValue;
			Save();
		}

		static string Get(string key, string prefix)
		{
			string value;
			if (Data.TryGetValue(key, out value) && value.StartsWith(prefix))
			{
				return value.Substring(prefix.Length);
			}
			return null;
		}

		public static void Save()
		{
			File.WriteAllText(_path, JsonSerializer.Serialize(Data));
		}

		public static bool HasKey(string key)
		{
			return Data.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Data.Remove(key);
			Save();
		}

		public static void SetInt(string key, int value)
		{
			Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value = Get(key, "i:");
			return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static void SetString(string key, string value)
		{
			Set(key, "s:" + value);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string value = Get(key, "s:");
			return value == null ? defaultValue : value;
		}
	}
}
