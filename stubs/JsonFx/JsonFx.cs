// Stand-in for JsonFx.Json, handing on to System.Text.Json: objects come back as
// Dictionary<string, object>, arrays as List<object>, every number as double.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace JsonFx.Json
{
	public static class JsonReader
	{
		public static object Deserialize(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				return ToObject(doc.RootElement);
			}
		}

		public static T Deserialize<T>(string json)
		{
			object value = Deserialize(json);
			if (value is T)
			{
				return (T)value;
			}
			return JsonSerializer.Deserialize<T>(json, JsonWriter.options);
		}

		static object ToObject(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject())
					{
						dict[p.Name] = ToObject(p.Value);
					}
					return dict;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray())
					{
						list.Add(ToObject(item));
					}
					return list;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					return e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}

	public static class JsonWriter
	{
		internal static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string Serialize(object value)
		{
			return JsonSerializer.Serialize(value, options);
		}
	}
}
