/*
 * Reads name and text pairs from the LocaleData prefab into a static dictionary on Awake; a lookup
 * returns a given fallback, or the name itself, when the name isn't found.
 */
using UnityEngine;
using System.Collections.Generic;

// The game's texts by name, from the LocaleData that the config fills.
public class Locale : MonoBehaviour
{
	static Dictionary<string, string> _strings;

	void Awake()
	{
		RebuildDictionary();
	}

	public void RebuildDictionary()
	{
		// A fresh dictionary drops the old entries, and a repeated name keeps its last text.
		_strings = new Dictionary<string, string>();
		LocaleData localeData = PrefabReference.GetReference<LocaleData>("LocaleData");
		foreach (LocaleString localeString in localeData.localeStrings)
		{
			_strings[localeString.name] = localeString.text;
		}
	}

	public static string GetString(string name)
	{
		return GetString(name, name);
	}

	public static string GetString(string name, string fallback)
	{
		string text;
		// Until some Awake has run the dictionary is null, so every lookup returns the fallback.
		if (_strings != null && _strings.TryGetValue(name, out text))
		{
			return text;
		}
		return fallback;
	}
}
