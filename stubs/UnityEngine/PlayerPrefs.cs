// Stand-in for the Unity engine: PlayerPrefs, settings kept in a text file so that they outlive a run. Not the engine.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	// The file has one line a setting: key, tab, kind ("string" or "int"), tab, value; a backslash, tab
	// or line break inside a key or value is written as \\, \t, \n or \r.
	public static class PlayerPrefs
	{
		static string file = "playerprefs.txt";
		static Dictionary<string, (string kind, string value)> prefs;

		// The file the settings are kept in; the host or a test may point it elsewhere.
		public static string path
		{
			get { return file; }
			set { file = value; prefs = null; }
		}

		static Dictionary<string, (string kind, string value)> all()
		{
			if (prefs != null)
				return prefs;
			prefs = new Dictionary<string, (string, string)>();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					string[] parts = line.Split('\t');
					if (parts.Length == 3)
						prefs[unescape(parts[0])] = (parts[1], unescape(parts[2]));
				}
			return prefs;
		}

		static void set(string key, string kind, string value)
		{
			all()[key] = (kind, value);
			var text = new StringBuilder();
			foreach (var pair in prefs)
				text.Append(escape(pair.Key)).Append('\t').Append(pair.Value.kind).Append('\t').Append(escape(pair.Value.value)).Append('\n');
			File.WriteAllText(file, text.ToString());
		}

		static string get(string key, string kind)
		{
			return all().TryGetValue(key, out var entry) && entry.kind == kind ? entry.value : null;
		}

		public static void SetString(string key, string value) { set(key, "string", value ?? ""); }

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue) { return get(key, "string") ?? defaultValue; }

		public static void SetInt(string key, int value) { set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			string value = get(key, "int");
			return value != null && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n) ? n : defaultValue;
		}

		static string escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string unescape(string s)
		{
			var text = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					text.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else
					text.Append(s[i]);
			}
			return text.ToString();
		}
	}
}
