// Stand-in for Unity's PlayerPrefs (UnityEngine): a plain text file `playerprefs.txt` (key=type:value lines) in Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> _values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (_values != null) return _values;
				_values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						int eq = line.IndexOf('=');
						if (eq < 0 || line.Length < eq + 3) continue;
						string key = Unescape(line.Substring(0, eq)), v = Unescape(line.Substring(eq + 3));
						char type = line[eq + 1];
						_values[key] = type == 'i' ? int.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return _values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("=", "\\e"); }
		static string Unescape(string s) { return s.Replace("\\\\", "\u0001").Replace("\\n", "\n").Replace("\\e", "=").Replace("\u0001", "\\"); }

		static T Get<T>(string key, T defaultValue) { return Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue; }

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); }

		/// <summary>
		/// Values reach the file only when Save is called, unlike Unity, which also writes
		/// PlayerPrefs to disk when the application quits.
		/// </summary>
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(e => Escape(e.Key) + "=" + (e.Value is int ? "i" : "s") + ":" + Escape(e.Value.ToString())));
		}

		internal static void Drop() { _values = null; }
	}
}
