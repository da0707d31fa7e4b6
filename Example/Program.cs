using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Index 0 is the menu and indexes 1 to 3 share one level builder, so a build index equals its
	/// level number.
	/// </summary>
	public static void FillBuildSettings () {
		SceneManager.BuildSettings.Clear ();
		SceneManager.BuildSettings.Add (("Main Menu", MainMenuScene));
		for (int level = 1; level <= 3; level++) {
			SceneManager.BuildSettings.Add (("Game " + level, LevelScene));
		}
	}
	static GameObject Hidden (string name) {
		GameObject o = new GameObject (name);
		o.SetActive (false);
		return o;
	}
	static GameObject LockedButton (string name) {
		GameObject o = new GameObject (name);
		o.AddComponent<Button> ().interactable = false;
		return o;
	}
	static void MainMenuScene () {
		new GameObject ("AdmobInit").AddComponent<AdmobInit> ();
		MainMenu menu = new GameObject ("MainMenu").AddComponent<MainMenu> ();
		menu.ExitPanel = Hidden ("ExitPanel");
		menu.LevelSlectionPanel = Hidden ("LevelSlectionPanel");
		menu.LessCoinPanel = Hidden ("LessCoinPanel");
		menu.Loading = Hidden ("Loading");
		menu.CoinsText = new GameObject ("CoinsText").AddComponent<Text> ();
		menu.DesertUnlockImage = new GameObject ("DesertUnlockImage");
		menu.JungleUnlockImage = new GameObject ("JungleUnlockImage");
		menu.DesertMain = LockedButton ("DesertMain");
		menu.JungleMain = LockedButton ("JungleMain");
	}
	static void LevelScene () {
		GamePlayButtonHandler handler = new GameObject ("GamePlayButtonHandler").AddComponent<GamePlayButtonHandler> ();
		handler.PauseScreen = Hidden ("PauseScreen");
		handler.Timer = new GameObject ("Timer").AddComponent<Text> ();
		// PauseScreen is also one of the UIManager screens, so hiding all screens hides it as
		// well.
		new GameObject ("UIManager").AddComponent<UIManager> ().Screens = new[] { handler.PauseScreen, Hidden ("GameOver") };
		GameObject info = Hidden ("TextInfo");
		Text infoText = info.AddComponent<Text> ();
		foreach (string name in new[] { "Checkpoint 1", "Checkpoint 2" }) {
			LevelStateInfo checkpoint = new GameObject (name).AddComponent<LevelStateInfo> ();
			checkpoint.StateInfoText = infoText;
			checkpoint.TextInfo = info;
		}
		// The pass command finds this collider with FindObjectOfType, because it is the only
		// Collider in a level scene.
		new GameObject ("Player") { tag = "Player" }.AddComponent<Collider> ();
	}

	public static void Main () {
		FillBuildSettings ();
		Application.LoadLevel (0);
		string line = "";
		// line starts empty, so the first pass only runs a frame and prints the menu.
		while (line != null && !Application.hasQuit) {
			if (line.StartsWith ("wait ")) {
				SceneManager.Run (float.Parse (line.Substring (5)));
			} else if (line.StartsWith ("pass ")) {
				SceneManager.Objects.FirstOrDefault (o => o.name == line.Substring (5))?.GetComponent<LevelStateInfo> ()?.OnTriggerEnter (Object.FindObjectOfType<Collider> ());
			} else if (line != "") {
				// Only the first MonoBehaviour of each object is searched; a name no script has
				// matches nothing, and only a frame runs.
				var click = SceneManager.Objects.Select (o => o.GetComponent<MonoBehaviour> ()).Select (s => (script: s, handler: s?.GetType ().GetMethod (line))).FirstOrDefault (c => c.handler != null);
				click.handler?.Invoke (click.script, null);
			}
			SceneManager.Frame ();
			System.Console.WriteLine (string.Join (" | ", SceneManager.Objects.Where (o => o.activeSelf).Select (Describe)));
			line = System.Console.ReadLine ()?.Trim ();
		}
	}
	static string Describe (GameObject o) {
		Text text = o.GetComponent<Text> ();
		Button button = o.GetComponent<Button> ();
		return o.name + (text != null ? " \"" + text.text + "\"" : "") + (button?.interactable == false ? " (not interactable)" : "");
	}
}
