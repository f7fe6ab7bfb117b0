/*
 * Helpers for the tests. Start and Continue build a host on an empty in-memory PlayerPrefs, store
 * "KEY=value" prefs, and load a scene. Shows and Hides check tokens in Host.Screen.
 */
using UnityEngine;
using Xunit;

// テスト用：ホストでシーンを読み込み、画面に何が出ているかを確かめる
static class Play {

	// 空のPlayerPrefsで、シーンを読み込む
	public static Host Start(string scene, params string[] prefs) {
		// A null file makes PlayerPrefs.Open empty the store and never save it, so prefs left by
		// an earlier test are gone.
		Host host = new Host(null);
		Save(prefs);
		host.LoadScene(scene);
		return host;
	}

	// 途中のゲームから続ける（GameController.SaveDataのキー、"KEY=値"）
	public static Host Continue(string direction, string scene, params string[] prefs) {
		Host host = new Host(null);
		// The prefs of a continued game are written first, so any "KEY=value" the caller passes
		// afterwards overrides them.
		Save("CHAPTERNUM=1", "DIRECTION=" + direction, "SCENE=" + scene, "SCENESTOCK1=BLANK", "SCENESTOCK2=BLANK",
			"SCENESTOCK3=BLANK", "SCENESTOCK4=BLANK", "CAGELOCK=True", "HATCHLOCK=True");
		Save(prefs);
		host.LoadScene("Main");
		return host;
	}

	static void Save(params string[] prefs) {
		foreach(string pref in prefs) {
			string[] kv = pref.Split('=');
			// A value that parses as an int is stored with SetInt, so "CAMERA=1" gives an int and
			// "CAGELOCK=True" gives a string.
			if(int.TryParse(kv[1], out int number)) {
				PlayerPrefs.SetInt(kv[0], number);
			} else {
				PlayerPrefs.SetString(kv[0], kv[1]);
			}
		}
	}

	// 画面に出ている画像（名前=画像）やボタン
	public static void Shows(Host host, params string[] entries) {
		foreach(string entry in entries) {
			// The padding stops partial matches: " base=Room/IE " does not match inside "
			// base=Room/IE_OPEN ".
			Assert.Contains(" " + entry + " ", " " + host.Screen() + " ");
		}
	}

	public static void Hides(Host host, params string[] entries) {
		foreach(string entry in entries) {
			Assert.DoesNotContain(" " + entry + " ", " " + host.Screen() + " ");
		}
	}

	/// <summary>
	/// The arguments are read as x, y pairs, so an odd count leaves the last pair short and throws.
	/// </summary>
	public static void Taps(Host host, params int[] xy) {
		for(int i = 0; i < xy.Length; i += 2) {
			host.Tap(xy[i], xy[i + 1]);
		}
	}
}
