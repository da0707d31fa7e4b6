/*
 * Runs the main menu. It shows the coin balance kept in PlayerPrefs, spends coins to unlock the
 * desert and jungle levels, and records which level is being played. It then loads that level's
 * scene asynchronously while a loading panel is shown. Unlocks persist as DesertStatus and
 * JungleStatus flags equal to 1, which Start reads to re-enable the level buttons on each launch.
 * Coins are earned from a rewarded Unity Ads video, credited in AdCallbackhandler. Several buttons
 * also show an interstitial, preferring Unity Ads and falling back to AdmobInit.
 */
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	public GameObject ExitPanel;
	public GameObject LevelSlectionPanel;
	public Text CoinsText;
	public string CoinAmount;
	public GameObject DesertUnlockImage;
	public GameObject JungleUnlockImage;
	public GameObject LessCoinPanel;
	public GameObject DesertMain;
	public GameObject JungleMain;

	public GameObject Loading;

	// Use this for initialization
	void Start () {
		// Resetting the time scale to 1 keeps any earlier change to it from carrying into the
		// menu.
		Time.timeScale = 1;
		Advertisement.Initialize ("YOUR_GAME_ID",true);
		if (PlayerPrefs.GetInt ("DesertStatus") == 1) {
			DesertUnlockImage.SetActive (false);
			DesertMain.GetComponent<Button> ().interactable = true;
		}
		if (PlayerPrefs.GetInt ("JungleStatus") == 1) {
			JungleUnlockImage.SetActive (false);
			JungleMain.GetComponent<Button> ().interactable = true;
		}
	}
	private void AdCallbackhandler(ShowResult result){
		switch (result){
		case ShowResult.Finished:
			Debug.Log ("Ad Finished. Rewarding player...");
			// Only a fully watched ad pays, adding 500 to the stored balance: 5800 becomes 6300,
			// enough for the 6000 desert unlock.
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 500);
			break;
		case ShowResult.Skipped:
			Debug.Log("Ad skipped. Son, I am dissapointed in you");
			break;
		case ShowResult.Failed:
			Debug.Log("I swear this has never happened to me before");
			break;


		}
	}

	
	// Update is called once per frame
	void Update () {
		// The balance is read every frame, so changes from ads or unlocks appear without extra
		// refresh calls.
		CoinsText.text = PlayerPrefs.GetInt ("Coins").ToString ();
	}

	public void PlayButtonClicked(){
		LevelSlectionPanel.SetActive (true);
	}
	public void RateUsButtonClicked(){
		
		Application.OpenURL ("https://play.google.com/store/apps/details?id=" + Application.identifier);
		if (Advertisement.IsReady()){
			Advertisement.Show ();
		} else if (AdmobInit.Instance.interstitial.IsLoaded()) {
			AdmobInit.Instance.interstitial.Show();
		}
	}
	public void PrivacyPolicyButtonClicked(){
		Application.OpenURL ("https://privacy-policy.example/2018/07/privacy-policy.html");
		if (Advertisement.IsReady()){
			Advertisement.Show ();
		} else if (AdmobInit.Instance.interstitial.IsLoaded()) {
			AdmobInit.Instance.interstitial.Show();
		}
	}
	public void ExitButtonClicked(){
		ExitPanel.SetActive (true);
		if (AdmobInit.Instance.interstitial.IsLoaded()) {
			AdmobInit.Instance.interstitial.Show();
		}
	}
	public void ExitYesButtonClicked(){
		Application.Quit ();
	}
	public void ExitNoButtonClicked(){
		ExitPanel.SetActive (false);
	}
	public void SeaLevelClicked(){
		// PlayingLevel values 1, 2 and 3 pair with the scenes Game 1, Game 2 and Game 3, loaded by
		// the three coroutines.
		PlayerPrefs.SetInt ("PlayingLevel", 1);
		Loading.SetActive (true);
		StartCoroutine (LoadYourAsyncScene ());
	}
	IEnumerator LoadYourAsyncScene()
	{
		// The coroutine only waits for completion; the loading panel stays up until the new scene
		// replaces the menu.
		AsyncOperation asyncLoad = SceneManager.LoadSceneAsync ("Game 1");

		// Wait until the asynchronous scene fully loads
		while (!asyncLoad.isDone)
		{
			yield return null;
		}
	}
	public void DesertLevelClicked(){
		PlayerPrefs.SetInt ("PlayingLevel", 2);
		Loading.SetActive (true);
		StartCoroutine (LoadYourAsyncScene1 ());
	}
	IEnumerator LoadYourAsyncScene1()
	{
		AsyncOperation asyncLoad = SceneManager.LoadSceneAsync ("Game 2");

		// Wait until the asynchronous scene fully loads
		while (!asyncLoad.isDone)
		{
			yield return null;
		}
	}
	public void JungleLevelClicked(){
		PlayerPrefs.SetInt ("PlayingLevel", 3);
		Loading.SetActive (true);
		StartCoroutine (LoadYourAsyncScene2 ());
	}
	IEnumerator LoadYourAsyncScene2()
	{
		AsyncOperation asyncLoad = SceneManager.LoadSceneAsync ("Game 3");

		// Wait until the asynchronous scene fully loads
		while (!asyncLoad.isDone)
		{
			yield return null;
		}
	}
	public void DesertUnlock(){
		// The check and the deduction read the same key. With 7000 coins, the balance becomes 1000
		// and DesertStatus is set to 1.
		if (PlayerPrefs.GetInt ("Coins") >= 6000) {
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 6000);
			PlayerPrefs.SetInt ("DesertStatus", 1);
			DesertMain.GetComponent<Button> ().interactable = true;
			DesertUnlockImage.SetActive (false);
		} else
			LessCoinPanel.SetActive (true);
	}
	public void JungleUnlock(){
		// This follows the same pattern at 12000: with 11999 coins nothing is spent and the
		// shortfall panel opens instead.
		if (PlayerPrefs.GetInt ("Coins") >= 12000) {
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 12000);
			PlayerPrefs.SetInt ("JungleStatus", 1);
			JungleMain.GetComponent<Button> ().interactable = true;
			JungleUnlockImage.SetActive (false);
		} else
			LessCoinPanel.SetActive (true);
	}
	public void LessCoinPanelExit(){
		LessCoinPanel.SetActive (false);
	}
	public void BackClicked(){
		LevelSlectionPanel.SetActive (false);
	}
	public void RewardClicked(){
		// Nothing happens when no ad is ready; the callback decides the reward from the result.
		if (Advertisement.IsReady ()) {
			var options = new ShowOptions { resultCallback = AdCallbackhandler };
			Advertisement.Show (options);
		}
	}
}
