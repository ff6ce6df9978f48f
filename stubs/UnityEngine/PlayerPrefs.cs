// Stand-in for the Unity engine: PlayerPrefs, kept in memory and, once FilePath is set, in that
// file, as a device keeps them between launches.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string path;

		/// <summary>
		/// Not Unity's API: the file the start keeps them in. Setting it loads what the file holds.
		/// </summary>
		public static string FilePath
		{
			set
			{
				path = value;
				if (File.Exists(path))
				{
					foreach (string line in File.ReadAllLines(path))
					{
						string[] parts = line.Split('\t');
						values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture) : (object)float.Parse(parts[2], CultureInfo.InvariantCulture);
					}
				}
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static float GetFloat(string key)
		{
			return GetFloat(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value);
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			values.Clear();
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			if (path != null)
			{
				List<string> lines = new List<string>();
				foreach (KeyValuePair<string, object> pair in values)
				{
					lines.Add(pair.Key + "\t" + (pair.Value is int ? "int" : "float") + "\t" + ((System.IFormattable)pair.Value).ToString("R", CultureInfo.InvariantCulture));
				}
				File.WriteAllLines(path, lines);
			}
		}
	}
}
