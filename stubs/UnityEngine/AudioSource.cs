// Stand-in for the Unity engine (AudioSource): not Unity itself. No sound is played;
// a source counts as playing from Play until Stop.
namespace UnityEngine {

	public class AudioSource : Component {
		public float volume = 1.0f;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}
}
