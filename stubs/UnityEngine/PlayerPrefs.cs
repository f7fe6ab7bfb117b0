// Stand-in for the Unity engine (PlayerPrefs): not Unity itself. A key-value store of ints
// and strings, kept in the file that the host names; without a file it lives in memory only.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string path;

		// ファイルを開く（nullなら空のまま、メモリだけに置く）
		public static void Open(string file) {
			path = file;
			DeleteAll();
			if(path == null || !File.Exists(path)) {
				return;
			}
			foreach(string line in File.ReadAllLines(path)) {
				string[] cols = line.Split('\t');
				if(cols[1] == "int") {
					prefs[cols[0]] = int.Parse(cols[2]);
				} else {
					prefs[cols[0]] = cols[2];
				}
			}
		}

		public static void Save() {
			if(path == null) {
				return;
			}
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, object> kv in prefs) {
				lines.Add(kv.Key + "\t" + (kv.Value is int ? "int" : "string") + "\t" + kv.Value);
			}
			File.WriteAllLines(path, lines);
		}

		public static void DeleteAll() {
			prefs.Clear();
		}

		public static int GetInt(string key, int defaultValue = 0) {
			return prefs.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "") {
			return prefs.TryGetValue(key, out object value) && value is string s ? s : defaultValue;
		}

		public static void SetInt(string key, int value) {
			prefs[key] = value;
		}

		public static void SetString(string key, string value) {
			prefs[key] = value;
		}
	}
}
