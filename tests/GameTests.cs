using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests {

	readonly StringWriter output = new StringWriter ();

	/// <summary>
	/// Static stub flags such as Advertisement.isInitialized and Time.timeScale are not reset here
	/// and keep whatever an earlier test left.
	/// </summary>
	public GameTests () {
		Program.FillBuildSettings ();
		PlayerPrefs.DeleteAll ();
		Load (0);
		System.Console.SetOut (output);
	}
	/// <summary>
	/// Searched anew on each use, so after a reload it gives the new scene's menu.
	/// </summary>
	static MainMenu Menu => Object.FindObjectOfType<MainMenu> ();

	/// <summary>
	/// The scene is built at once and this frame runs each script's Start; in the menu scene the
	/// result is null.
	/// </summary>
	static GamePlayButtonHandler Load (int scene) {
		Application.LoadLevel (scene);
		SceneManager.Frame ();
		return Object.FindObjectOfType<GamePlayButtonHandler> ();
	}
	static GameObject Find (string name) {
		return SceneManager.Objects.First (o => o.name == name);
	}
	static bool Opened (string button) {
		return Find (button).GetComponent<Button> ().interactable;
	}

	[Fact]
	public void UnlockingTakesItsCostElseOnlyOpensTheShortagePanelAndStartRestoresIt () {
		// 5999 coins are too few for either unlock, while 18000 pays for both and leaves 0; the
		// reload then checks that the unlocks come back from prefs.
		PlayerPrefs.SetInt ("Coins", 5999);
		Menu.DesertUnlock ();
		Assert.True (Menu.LessCoinPanel.activeSelf);
		Menu.LessCoinPanelExit ();
		Assert.False (Menu.LessCoinPanel.activeSelf);
		Menu.JungleUnlock ();
		Assert.True (Menu.LessCoinPanel.activeSelf && PlayerPrefs.GetInt ("Coins") == 5999 && !Opened ("DesertMain") && !Opened ("JungleMain"));
		PlayerPrefs.SetInt ("Coins", 18000);
		Menu.JungleUnlock ();
		Menu.DesertUnlock ();
		Assert.True (Opened ("DesertMain") && Opened ("JungleMain") && PlayerPrefs.GetInt ("Coins") == 0);
		Load (0);
		Assert.True (Opened ("DesertMain") && Opened ("JungleMain") && !Find ("DesertUnlockImage").activeSelf && !Find ("JungleUnlockImage").activeSelf);
	}

	[Fact]
	public void OnlyAFinishedRewardAdGivesCoinsAndTheLabelShowsThem () {
		// The first click comes while Unity Ads is not ready; coins start at 0, so 500 means only
		// the Finished result paid out.
		Advertisement.isInitialized = false;
		Menu.RewardClicked ();
		Advertisement.isInitialized = true;
		foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed, ShowResult.Finished }) {
			Advertisement.viewerResult = result;
			Menu.RewardClicked ();
		}
		SceneManager.Frame ();
		Assert.Equal ("500", Menu.CoinsText.text);
	}

	[Fact]
	public void MenuButtonsOpenAndCloseTheirPanelsAndPagesWithTheirAds () {
		MainMenu menu = Menu;
		menu.PlayButtonClicked ();
		Assert.True (menu.LevelSlectionPanel.activeSelf);
		menu.BackClicked ();
		menu.ExitButtonClicked ();
		Assert.True (!menu.LevelSlectionPanel.activeSelf && menu.ExitPanel.activeSelf);
		menu.ExitNoButtonClicked ();
		Assert.False (menu.ExitPanel.activeSelf || Application.hasQuit);
		menu.RateUsButtonClicked ();
		menu.PrivacyPolicyButtonClicked ();
		Advertisement.isInitialized = false;
		menu.RateUsButtonClicked ();
		menu.PrivacyPolicyButtonClicked ();
		// The pattern fixes the order of logged ad shows and opened links over all the clicks
		// above, including the two made while Unity Ads is not ready; the store link must carry
		// the stub's application identifier.
		Assert.Matches ("^AdMob.*\n.*details\\?id=com.example.game\nUnity.*\n.*policy.html\nUnity.*\n.*game\nAdMob.*\n.*html\nAdMob.*\n$", output.ToString ());
		menu.ExitYesButtonClicked ();
		Assert.True (Application.hasQuit);
	}

	[Theory]
	[InlineData ("SeaLevelClicked", 1)]
	[InlineData ("DesertLevelClicked", 2)]
	[InlineData ("JungleLevelClicked", 3)]
	public void LevelButtonsSaveTheLevelShowLoadingAndLoadItsScene (string button, int level) {
		MainMenu menu = Menu;
		typeof (MainMenu).GetMethod (button).Invoke (menu, null);
		// Loading is read from the menu built before the load, still held by reference; the log
		// must hold the scene load line and nothing else.
		Assert.True (menu.Loading.activeSelf && PlayerPrefs.GetInt ("PlayingLevel") == level);
		Assert.Equal ("Loaded scene Game " + level + "\n", output.ToString ());
	}

	[Fact]
	public void PauseHoldsTheCountdownThatEndsInGameOverWithAnAd () {
		GamePlayButtonHandler level = Load (1);
		// Eight frames of 0.125 s make exactly one second, taking the timer to 499.
		SceneManager.Run (1);
		Assert.Equal ("499", level.Timer.text);
		level.PauseClicked ();
		SceneManager.Run (2);
		Assert.True (level.PauseScreen.activeSelf && level.Timer.text == "499");
		Assert.EndsWith ("AdMob interstitial shown\n", output.ToString ());
		level.ResumeClicked ();
		Assert.False (level.PauseScreen.activeSelf);
		// Reopened by hand while time runs, so the final check shows that game over hides it; 499
		// more seconds bring the timer to 0.
		level.PauseScreen.SetActive (true);
		SceneManager.Run (499);
		Assert.True (level.Timer.text == "0" && !level.PauseScreen.activeSelf && Find ("GameOver").activeSelf);
		Assert.EndsWith ("Unity ad shown\n", output.ToString ());
	}

	[Fact]
	public void RestartNextAndHomeLoadTheirBuildIndexWithTimeRunning () {
		GamePlayButtonHandler level = Load (1);
		PlayerPrefs.SetInt ("PlayingLevel", 1);
		PlayerPrefs.SetInt ("DesertStatus", 1);
		// Restarting from a paused game checks that time returns to normal speed.
		level.PauseClicked ();
		level.RestartButtonClicked ();
		SceneManager.Frame ();
		Assert.Equal (1, Time.timeScale);
		level.NextButtonClicked ();
		level.RestartButtonClicked ();
		level.NextButtonClicked ();
		PlayerPrefs.SetInt ("JungleStatus", 1);
		PlayerPrefs.SetInt ("PlayingLevel", 3);
		level.NextButtonClicked ();
		level.HomeButtonClicked ();
		// The log must end with two loads of Game 2 and then three of the main menu, after an
		// earlier Game 1 load.
		Assert.Matches ("(?s)Game 1\n.*(Loaded scene Game 2\n){2}(Loaded scene Main Menu\n){3}$", output.ToString ());
	}

	[Fact]
	public void ThePlayerPassingACheckpointSavesItAndShowsTheMessageForTwoSeconds () {
		Load (1);
		LevelStateInfo checkpoint = Find ("Checkpoint 2").GetComponent<LevelStateInfo> ();
		// A collider on an object not tagged Player leaves the message hidden.
		checkpoint.OnTriggerEnter (new GameObject ("Rock").AddComponent<Collider> ());
		Assert.False (checkpoint.TextInfo.activeSelf);
		checkpoint.OnTriggerEnter (Find ("Player").GetComponent<Collider> ());
		Assert.Equal ("Checkpoint 2", PlayerPrefs.GetString ("PlayerSpawnPoint"));
		Assert.Equal ("Checkpoint 2 Completed ", checkpoint.StateInfoText.text);
		// 1.875 s is 15 frames, leaving 0.125 s of two seconds; the next frame reaches 2 s and
		// hides the message.
		SceneManager.Run (1.875f);
		Assert.True (checkpoint.TextInfo.activeSelf);
		SceneManager.Frame ();
		Assert.False (checkpoint.TextInfo.activeSelf);
	}
}
