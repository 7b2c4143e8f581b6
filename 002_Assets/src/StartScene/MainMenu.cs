/*
 * Runs the start scene: picks which menu to show from saved progress, then either continues to the
 * saved scene or, for a new game, resets progress, plays a ship departure and loads scene index 2.
 * A new game started from the second menu first asks for confirmation through a yes/no requester
 * that calls doStartNewGame back by name.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MainMenu : MonoBehaviour {

	public Transform Ship;
	public GameObject mainMenu;
	public GameObject mainMenu2;
	public GameObject requesterYN;
	public GameObject loading;
	public AudioSource shipHorn;

	public ParticleEmitter smoke1;
	public ParticleEmitter smoke2;

	private int currentlevel;
	private Vector3 pos;
	private bool shipMove;

	
	public virtual void Start() {
		
		if (!PlayerPrefs.HasKey("Scene"))  {
			// Without a saved Scene, the level to load is build index 2.
			currentlevel = 2;
		} else {
			currentlevel = PlayerPrefs.GetInt("Scene");
		}
		
		pos = Ship.position;
		
		if (!PlayerPrefs.HasKey("Tutorial"))  {
			mainMenu.SetActive(true);
		} else {
			// A Tutorial value of -1 or lower selects the second menu with continue and new game;
			// a missing key or any value from 0 up shows the first menu.
			if (PlayerPrefs.GetInt("Tutorial") > -1) {
				mainMenu.SetActive(true);
			} else {
				mainMenu2.SetActive(true);
			}
		}
		
	}
	
	
	public virtual void startNewGame()  {
		GameObject.Find("GameFunctions").SendMessage("resetPlayerPrefs");
		Debug.Log("starting new game...");
		mainMenu.SetActive(false);
		GameObject.Find("tsFacebook").SendMessage("showHideSocial", false);
		StartCoroutine_Auto(shipGo());
	}
	
	
	public virtual void Update() {
		if (shipMove) {
			// Moves the ship 0.03 units per frame, so its speed depends on the frame rate.
			pos.z -= 0.03f;
			Ship.position = pos;
		}
	}
	
	public virtual System.Collections.IEnumerator shipGo() {
		smoke1.emit = true;
		smoke2.emit = true;
		yield return new WaitForSeconds(1f);
		shipMove = true;
		shipHorn.PlayDelayed(0.5f);
		// Ten seconds of sailing, after the first second of smoke, pass before the level loads.
		yield return new WaitForSeconds(10);
		loadGame();
	}
	
	
	public virtual void loadGame() {
		loading.SetActive(true);
		Application.LoadLevel(currentlevel);
	}
	
	
	public virtual void newGameButton() {
		mainMenu2.SetActive(false);
		
		Boo.Lang.Hash yesNo = new Boo.Lang.Hash() {
			 { "Header", I2.Loc.LocalizationManager.GetTermTranslation("WARNING") },
			 { "Info", I2.Loc.LocalizationManager.GetTermTranslation("MM_AREYOUSURE") },
			 { "Go", gameObject },
			 { "Func", "doStartNewGame" }
		};
		
		GameObject.Find("Panel-RequesterYesNo").SendMessage("open", yesNo);
		
	}
	
	public virtual void doStartNewGame(bool answer)  {
		if (answer) {
			currentlevel = 2;		//next planet to load
			startNewGame();
		} else {
			mainMenu2.SetActive(true);
		}
		
	}
	
	
	public virtual void continueButton() {
		mainMenu2.SetActive(false);
		loadGame();
	}
	
	public virtual void moreGames()  {
		Chartboost.showMoreApps("None");
	}
	
	public virtual void fanButtonPressed()  {
		GameObject go = GameObject.Find("Panel-RequesterFan");
		if (go != null) go.SendMessage("open"); else Debug.Log("Not found");
	}
}
