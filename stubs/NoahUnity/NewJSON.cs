// Ad and sign-in SDK stand-in (NoahUnity): the JSON helper the SDK's handlers decode answers with.
// The parsing is LitJson's.
using System;
using System.Collections;
using LitJson;

namespace NoahUnity
{
	/// <summary>
	/// Decodes JSON into plain collections.
	/// </summary>
	public static class NewJSON
	{
		/// <summary>
		/// Hashtable for an object, ArrayList for an array, string, double or bool for a value; null
		/// for JSON null or text that does not decode.
		/// </summary>
		public static object JsonDecode(string json)
		{
			if (json == null)
			{
				return null;
			}
			try
			{
				// Wrapped in an array so that LitJson also takes a bare value; text after it fails.
				JsonReader reader = new JsonReader("[" + json + "]");
				JsonData data = JsonMapper.ToObject(reader);
				if (reader.Read() || data.Count != 1)
				{
					return null;
				}
				return ToPlain(data[0]);
			}
			catch (JsonException)
			{
				return null;
			}
			catch (InvalidCastException)
			{
				return null;
			}
		}

		private static object ToPlain(JsonData data)
		{
			if (data == null)
			{
				return null;
			}
			switch (data.GetJsonType())
			{
			case JsonType.Object:
				Hashtable table = new Hashtable();
				foreach (string key in data.Keys)
				{
					table[key] = ToPlain(data[key]);
				}
				return table;
			case JsonType.Array:
				ArrayList list = new ArrayList();
				for (int i = 0; i < data.Count; i++)
				{
					list.Add(ToPlain(data[i]));
				}
				return list;
			case JsonType.String:
				return (string)data;
			case JsonType.Int:
				return (double)(int)data;
			case JsonType.Long:
				return (double)(long)data;
			case JsonType.Double:
				return (double)data;
			case JsonType.Boolean:
				return (bool)data;
			default:
				return null;
			}
		}
	}
}
