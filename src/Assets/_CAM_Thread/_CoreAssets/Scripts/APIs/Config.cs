/*
 * Reading instance the first time parses settings.json into a dictionary once. GetString then
 * looks keys up in that shared dictionary and falls back to the given default.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

// The client's settings, from settings.json beside the program.
public class Config
{
	static Config _instance;
	Dictionary<string, object> _settings;

	public static Config instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new Config();
				string path = Path.Combine(AppContext.BaseDirectory, "settings.json");
				_instance._settings = (Dictionary<string, object>)JsonHelper.Deserialize(File.ReadAllText(path));
			}
			return _instance;
		}
	}

	public string GetString(string key, string defaultValue)
	{
		object value;
		if (_settings.TryGetValue(key, out value) && value != null)
		{
			// Values that are not strings, such as numbers, come back through ToString.
			return value.ToString();
		}
		return defaultValue;
	}
}
