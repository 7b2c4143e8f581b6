/*
 * Makes sure each shared service object (ads, social, game functions, billing, news) exists once
 * by name, creating it from its prefab when absent, since other scripts find these objects by
 * those exact names. When the ad object already exists it is asked to show the main-menu ad, and
 * the social panel is shown in either case.
 */
using UnityEngine;

[System.Serializable]
public class gameController : MonoBehaviour {
	public GameObject prefab_AdC;
	public GameObject prefab_Facebook;
	public GameObject prefab_Billing;
	public GameObject prefab_GameFunctions;
	public GameObject prefab_GameNews;
	
	
	public virtual void Start() {
		GameObject go = null;

		//Ad Controller
		if (GameObject.Find("AdC") == null) {
			if (prefab_AdC != null) {
				go = (GameObject) Instantiate(prefab_AdC, Vector3.zero, Quaternion.identity);
				go.name = "AdC";
			}
		} else {
			// This branch looks up the name AdController, which differs from the AdC name given to
			// new copies above.
			go = GameObject.Find("AdController");
			if (go != null) go.SendMessage("showAd", "MainMenu");
		}

		//Facebook
		if (GameObject.Find("tsFacebook") == null) {
			if (prefab_Facebook != null) {
				go = (GameObject) Instantiate(prefab_Facebook, Vector3.zero, Quaternion.identity);
				go.name = "tsFacebook";
			}
			
		} 
		// Looked up again after creation so that both a new and an existing object receive
		// showHideSocial.
		go = GameObject.Find("tsFacebook");
		if (go != null) go.SendMessage("showHideSocial", true);
	
		
		
		//Game functions
		if (GameObject.Find("GameFunctions") == null) {
			// Unlike the other prefabs, this one is not null-checked, so it must be assigned.
			go = (GameObject) Instantiate(prefab_GameFunctions, Vector3.zero, Quaternion.identity);
			go.name = "GameFunctions";
		}
		
		//Billing
		if (GameObject.Find("Billing") == null) {
			if (prefab_Billing != null) {
				go = (GameObject) Instantiate(prefab_Billing, Vector3.zero, Quaternion.identity);
				go.name = "Billing";
			} else {
				Debug.Log("GameController: Billing prefab NOT present");
			}
		}
		
		
		// Game News
		if (GameObject.Find("GameNews") == null) {
			if (prefab_GameNews != null) {
				go = (GameObject) Instantiate(prefab_GameNews, Vector3.zero, Quaternion.identity);
				go.name = "GameNews";
			}
		} 
		
		
	}
	
}
