// A stand-in for the Unity engine: PlayerPrefs, kept in the file PlayerPrefs/playerprefs.txt in Application.persistentDataPath
// (in a folder of its own: the game takes every file in persistentDataPath for a save).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs", "playerprefs.txt"); }
		}

		// One line a key: type letter (i or f), tab, key, tab, value.
		static Dictionary<string, object> Values()
		{
			if (values == null)
			{
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
				{
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] parts = line.Split('\t');
						if (parts.Length != 3)
						{
							continue;
						}
						if (parts[0] == "i")
						{
							values[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
						}
						else
						{
							values[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
						}
					}
				}
			}
			return values;
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values().TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
			// Each SetInt and SetFloat writes the whole file at once in this stub, while Unity
			// keeps changes in memory and writes them to disk on quit or when Save is called.
			Save();
		}

		public static float GetFloat(string key)
		{
			object v;
			return Values().TryGetValue(key, out v) && v is float ? (float)v : 0f;
		}

		public static void SetFloat(string key, float value)
		{
			Values()[key] = value;
			Save();
		}

		public static bool HasKey(string key)
		{
			return Values().ContainsKey(key);
		}

		public static void Save()
		{
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Values())
			{
				string type = pair.Value is int ? "i" : "f";
				string value = pair.Value is int ? ((int)pair.Value).ToString(CultureInfo.InvariantCulture) : ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture);
				text.Append(type).Append('\t').Append(pair.Key).Append('\t').Append(value).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, text.ToString());
		}
	}
}
