using GoogleMobileAds.Api;
using UnityEngine;

public class AdmobInit : MonoBehaviour {

	// Set in the main menu; the levels use it too.
	public static AdmobInit Instance;
	public InterstitialAd interstitial;

	void Start () {
		Instance = this;
		interstitial = new InterstitialAd ("YOUR_ADMOB_INTERSTITIAL_ID");
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}
}
