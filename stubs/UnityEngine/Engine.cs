// Stand-in for the Unity engine (Time, Input, Screen, Debug): not Unity itself.
// The host, in the engine's place, sets the time and the touch of each frame.
namespace UnityEngine {

	public static class Time {
		public static float deltaTime { get; set; }
		public static double timeAsDouble { get; set; }
	}

	public static class Input {
		public static Vector3 mousePosition { get; set; }
		// このフレームでタッチが離されたか（ホストが設定する）
		public static bool mouseButtonUp { get; set; }

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && mouseButtonUp;
		}
	}

	public static class Screen {
		public static int width { get; } = 600;
		public static int height { get; } = 1024;
	}

	public static class Debug {
		public static void Log(object message) {
			System.Console.Error.WriteLine(message);
		}
	}
}
