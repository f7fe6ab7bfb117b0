// Stand-in for the maio video ad SDK: not the SDK itself. No ad is ever shown here:
// CanShow answers false, so none of the events is raised.
using System;

public static class Maio {
	public static event Action OnInitialized;
	public static event Action<string, bool> OnChangedCanShow;
	public static event Action<string> OnStartAd;
	public static event Action<string, int, bool, string> OnFinishedAd;
	public static event Action<string> OnClickedAd;
	public static event Action<string> OnClosedAd;
	public static event Action<string, string> OnFailed;

	public static void Start(string mediaId) {
	}

	public static bool CanShow() {
		return false;
	}

	public static void Show() {
	}
}
