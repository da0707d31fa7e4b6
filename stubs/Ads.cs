// Stand-ins for Unity Ads and AdMob: the members that the game calls. A shown ad is only printed.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool isInitialized;
		public static ShowResult viewerResult = ShowResult.Finished;

		public static void Initialize (string gameId, bool testMode) {
			isInitialized = true;
		}
		public static bool IsReady () {
			return isInitialized;
		}
		public static void Show (ShowOptions options = null) {
			Debug.Log ("Unity ad shown");
			options?.resultCallback?.Invoke (viewerResult);
		}
	}
}

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public class InterstitialAd {
		bool loaded;

		public InterstitialAd (string adUnitId) {
		}
		/// <summary>
		/// Marks the ad loaded at once, whereas the real AdMob SDK loads it over the network and
		/// reports later.
		/// </summary>
		public void LoadAd (AdRequest request) {
			loaded = true;
		}
		public bool IsLoaded () {
			return loaded;
		}
		public void Show () {
			Debug.Log ("AdMob interstitial shown");
		}
	}
}
