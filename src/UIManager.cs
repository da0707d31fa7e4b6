/*
 * Turns its listed screen objects off all together, or on by name.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {

	public GameObject[] Screens;

	public void DisableAllScreens () {
		foreach (GameObject screen in Screens) {
			screen.SetActive (false);
		}
	}
	public void ShowMenu (string name) {
		foreach (GameObject screen in Screens) {
			if (screen.name == name) {
				screen.SetActive (true);
			}
		}
	}
}
