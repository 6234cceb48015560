/*
 * Keeps an in-memory Hashtable in front of Persistence: each getter loads a missing key from
 * Persistence once and answers later reads from the table, while each setter updates the table and
 * then writes through to Persistence.
 */
using UnityEngine;
using System.Collections;

public static class PersistenceCached
{
	// remembers what was read from or written to persistence ... write through cache
	public static Hashtable _cache = new Hashtable();

	public static bool HasKey(string key)
	{
		// A cache hit answers without asking Persistence.
		if (_cache.ContainsKey(key))
		{
			return true;
		}

		return Persistence.HasKey(key);
	}

	public static void ClearCacheKey(string key)
	{
		// The next Get for this key reloads it from Persistence.
		_cache.Remove(key);
	}

	public static void ClearCache()
	{
		_cache = new Hashtable();
	}

	public static void SetBool(string key, bool val)
	{
		SetCache<bool>(key, val);
		Persistence.SetBool(key, val);
	}

	public static bool GetBool(string key)
	{
		if (!_cache.ContainsKey(key))
		{
			_cache[key] = Persistence.GetBool(key);
		}

		// The cast throws if the key was cached as another type, e.g. SetInt("a", 1) then
		// GetBool("a").
		return (bool)_cache[key];
	}

	public static void SetInt(string key, int val)
	{
		SetCache<int>(key, val);
		Persistence.SetInt(key, val);
	}

	public static int GetInt(string key)
	{
		if (!_cache.ContainsKey(key))
		{
			_cache[key] = Persistence.GetInt(key);
		}

		return (int)_cache[key];
	}

	public static void SetDouble(string key, double val)
	{
		SetCache<double>(key, val);
		Persistence.SetDouble(key, val);
	}

	public static double GetDouble(string key)
	{
		if (!_cache.ContainsKey(key))
		{
			_cache[key] = Persistence.GetDouble(key);
		}

		return (double)_cache[key];
	}

	public static void SetString(string key, string val)
	{
		SetCache<string>(key, val);
		Persistence.SetString(key, val);
	}

	public static string GetString(string key)
	{
		if (!_cache.ContainsKey(key))
		{
			_cache[key] = Persistence.GetString(key);
		}

		return (string)_cache[key];
	}

	private static void SetCache<T>(string key, T val)
	{
		// HasKey also asks Persistence, so a stored but uncached key takes this branch; the
		// indexer adds it.
		if (HasKey(key))
		{
			_cache[key] = val;
		}
		else
		{
			_cache.Add(key, val);
		}
	}
}
