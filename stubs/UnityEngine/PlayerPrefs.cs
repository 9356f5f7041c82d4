// Stand-in for Unity's PlayerPrefs: a plain text file, a key and its value a line (tab between), written on every Set.
// Its path is MAGICJACK_PREFS, or ~/.magicjack/PlayerPrefs.txt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> md_values;
		static string ms_path;

		static string FilePath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("MAGICJACK_PREFS");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".magicjack", "PlayerPrefs.txt");
				return path;
			}
		}

		static Dictionary<string, string> Values
		{
			get
			{
				string path = FilePath;
				// Reloads whenever MAGICJACK_PREFS names another path, so one run can switch
				// files; Unity keeps a single store per game.
				if (md_values == null || path != ms_path)
				{
					ms_path = path;
					md_values = new Dictionary<string, string>();
					if (File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0)
								md_values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
				return md_values;
			}
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(ms_path)));
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in md_values)
				lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(ms_path, lines);
		}

		public static int GetInt(string key)
		{
			return Values.TryGetValue(key, out string value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result) ? result : 0;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			return Values.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Set(key, value);
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}
	}
}
