// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): not the SDK itself.
// No ad is ever loaded or shown here: IsLoaded answers false.
using System;

namespace GoogleMobileAds.Api {

	public class AdRequest {

		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd {
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId) {
		}

		public void LoadAd(AdRequest request) {
		}

		public bool IsLoaded() {
			return false;
		}

		public void Show() {
		}

		public void Destroy() {
			OnAdClosed = null;
		}
	}
}
