// Stand-in for UnityEngine's PlayerPrefs: typed key-value pairs kept in a text file under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>Each value is stored as its type letter (i, f, s) followed by its text.</summary>
		static Dictionary<string, string> values;

		static string file
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		/// <summary>One line a key: the key, a tab, the typed value; backslashes and line breaks escaped.</summary>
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
							values[unescape(parts[0])] = unescape(parts[1]);
					}
				return values;
			}
		}

		static string escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t");
		}

		static string unescape(string s)
		{
			var text = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 'n' ? '\n' : c == 't' ? '\t' : c;
				}
				text.Append(c);
			}
			return text.ToString();
		}

		static void set(string key, string typedValue)
		{
			all[key] = typedValue;
			Save();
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

		public static void SetString(string key, string value)
		{
			set(key, "s" + value);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return get(key, 's') ?? defaultValue;
		}

		public static bool HasKey(string key)
		{
			return all.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			all.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			all.Clear();
			Save();
		}

		public static void Save()
		{
			var lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in all)
				lines.Add(escape(pair.Key) + "\t" + escape(pair.Value));
			File.WriteAllLines(file, lines);
		}

		/// <summary>After Engine.Reset the file is read again on next use.</summary>
		internal static void forget()
		{
			values = null;
		}
	}
}
