// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.SceneManagement): not Unity itself.
// A scene load is only asked for here; the host carries it out at the end of the frame.
using System;

namespace UnityEngine.UI {

	public class Image : Component {
		public Sprite sprite;
	}

	public class Button : Component {
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent {
			Action listeners;

			public void AddListener(Action call) {
				listeners += call;
			}

			public void Invoke() {
				listeners?.Invoke();
			}
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		// 読み込みを頼まれたシーン名（ホストが読み込んで空に戻す）
		public static string requestedScene { get; set; }

		public static void LoadScene(string sceneName) {
			requestedScene = sceneName;
		}
	}
}
