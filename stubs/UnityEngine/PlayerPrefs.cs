// UnityEngine.PlayerPrefs: working replacement; kept in a JSON file under Application.persistentDataPath, so a second start sees what the first saved.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, JsonElement> s_values;

		private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		internal static void Reload() => s_values = null;

		private static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (s_values == null)
					s_values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
						: new Dictionary<string, JsonElement>();
				return s_values;
			}
		}

		private static void Set(string key, object value)
		{
			// Every set writes the whole file at once, where Unity keeps changes in memory until
			// Save or quit.
			Values[key] = JsonSerializer.SerializeToElement(value);
			Save();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);

		public static void SetInt(string key, int value) => Set(key, value);

		public static void SetFloat(string key, float value) => Set(key, value);

		public static void SetString(string key, string value) => Set(key, value);

		public static int GetInt(string key, int defaultValue = 0) =>
			Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;

		public static float GetFloat(string key, float defaultValue = 0f) =>
			Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;

		public static string GetString(string key, string defaultValue = "") =>
			Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
	}
}
