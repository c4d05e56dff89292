// Stand-in for UnityEngine's PlayerPrefs: typed key-value pairs kept in a text file under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>Each value is stored as its type letter (i, f) followed by its text.</summary>
		static Dictionary<string, string> values;

		static string file
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		/// <summary>One line a key: the key, a tab, the typed value.</summary>
		static Dictionary<string, string> all
		{
			get
			{
				if (values != null)
					return values;
				values = new Dictionary<string, string>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						string[] parts = line.Split('\t');
						if (parts.Length == 2)
							values[parts[0]] = parts[1];
					}
				return values;
			}
		}

		/// <summary>Stores the value and writes the file at once.</summary>
		static void set(string key, string typedValue)
		{
			all[key] = typedValue;
			var lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in all)
				lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(file, lines);
		}

		static string get(string key, char type)
		{
			string value;
			return all.TryGetValue(key, out value) && value[0] == type ? value.Substring(1) : null;
		}

		public static void SetInt(string key, int value)
		{
			set(key, "i" + value.ToString(CultureInfo.InvariantCulture));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value = get(key, 'i');
			return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static void SetFloat(string key, float value)
		{
			set(key, "f" + value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			string value = get(key, 'f');
			return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
		}

		/// <summary>After Engine.Reset the file is read again on next use.</summary>
		internal static void forget()
		{
			values = null;
		}
	}
}
