// Part of the engine stand-in: stands in for the engine's PlayerPrefs, kept in memory and saved as JSON in
// Application.persistentDataPath/PlayerPrefs.json.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Saved settings: ints and strings by key. The first access after a reset or a change of
	/// persistentDataPath loads the saved file.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> s_values;
		private static string s_loadedFrom;

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
		}

		/// <summary>Forgets every key.</summary>
		public static void DeleteAll()
		{
			Values.Clear();
		}

		/// <summary>Writes the values to the file.</summary>
		public static void Save()
		{
			Dictionary<string, object> values = Values;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}

		/// <summary>Forgets the values in memory (not the file).</summary>
		internal static void Clear()
		{
			s_values = null;
			s_loadedFrom = null;
		}

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		private static Dictionary<string, object> Values
		{
			get
			{
				if (s_values == null || s_loadedFrom != Application.persistentDataPath)
				{
					s_loadedFrom = Application.persistentDataPath;
					s_values = new Dictionary<string, object>();
					if (File.Exists(FilePath))
					{
						using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(FilePath)))
						{
							foreach (JsonProperty property in document.RootElement.EnumerateObject())
							{
								s_values[property.Name] = property.Value.ValueKind == JsonValueKind.Number ? (object)property.Value.GetInt32() : property.Value.GetString();
							}
						}
					}
				}
				return s_values;
			}
		}
	}
}
