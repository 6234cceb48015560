/*
 * Wraps JsonFx's reader and writer and converts lists and arrays to typed arrays.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

public static class JsonHelper
{
	// null when the text isn't JSON
	public static object Deserialize(string json)
	{
		// Any parse failure becomes null, so callers check for null instead of catching.
		try
		{
			return JsonReader.Deserialize(json);
		}
		catch (Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// Unlike the untyped overload, this lets parse errors throw.
	/// </summary>
	public static T Deserialize<T>(string json)
	{
		return JsonReader.Deserialize<T>(json);
	}

	public static string Serialize(object value)
	{
		return JsonWriter.Serialize(value);
	}

	public static T[] ArrayFromList<T>(List<object> list)
	{
		T[] array = new T[list.Count];
		for (int i = 0; i < list.Count; i++)
		{
			// Each element is cast, so an element of the wrong type throws InvalidCastException.
			array[i] = (T)list[i];
		}
		return array;
	}

	public static float[] FloatArrayFromDoubleArray(double[] values)
	{
		float[] array = new float[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			array[i] = (float)values[i];
		}
		return array;
	}
}
