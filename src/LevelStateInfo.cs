/*
 * Works as a checkpoint trigger. When an object tagged Player enters, it saves this object's name
 * under PlayerSpawnPoint in PlayerPrefs and shows a completion message for two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelStateInfo : MonoBehaviour {

	public Text StateInfoText;
	public GameObject TextInfo;

	// Use this for initialization
	void Start () {
		Debug.Log (this.gameObject.transform.position);

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnTriggerEnter(Collider other){
		Debug.Log ("Player Passes: " + other.gameObject.tag);
		// The tag must match exactly; any other collider is only logged.
		if (other.gameObject.tag == "Player"){
			PlayerPrefs.SetString ("PlayerSpawnPoint", this.gameObject.name);
			StateInfoText.text = this.gameObject.name +" Completed ";
			TextInfo.SetActive (true);
			StartCoroutine (hideInfo ());

		}

	}
	IEnumerator hideInfo(){
		yield return new WaitForSeconds (2f);

		TextInfo.SetActive (false);
	}
}
