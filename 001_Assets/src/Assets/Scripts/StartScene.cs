/*
 * Runs the title screen. After two seconds it toggles in the continue menu if the Item_FSKey1Used
 * pref exists, or the start menu otherwise. Taps on named buttons toggle menus on timers and
 * either load the saved level or start a new game. A new game resets the item flags, sounds the
 * horn, starts the smoke and slides the ship, then loads the level 12 s later. Finger down places
 * a highlight over the pressed button, and finger up hides it.
 */
using UnityEngine;

public class StartScene : MonoBehaviour {
	
	public Transform Ship;
	public AudioSource ShipHorn;
	public GameObject StartGameMenu;
	public GameObject ContinueGameMenu;
	public GameObject YesNoMenu;
    public GameObject ActiveButton;
	public GameObject ActiveYesNoButton;
	public ParticleEmitter Smoke1;
	public ParticleEmitter Smoke2;
	private bool ShipMove;
	private Vector3 pos;
	private int currentlevel;

	void Start () {
		// Uses the saved scene index, or 2 when none is stored.
		currentlevel = PlayerPrefs.HasKey("Scene")?PlayerPrefs.GetInt ("Scene"):2;
		pos = Ship.position;
		if(PlayerPrefs.HasKey("Item_FSKey1Used"))
		{
			Invoke("Menu2Active",2.0f);
		}
		else 
		{
			Invoke("MenuActive",2.0f);
		}
	}		
	
	void OnTap(TapGesture gesture)
	{
		if(gesture.Selection != null)
		{
		    string name = gesture.Selection.name;
			// The menu methods toggle rather than set, so each call flips visibility; "reset", for
			// example, hides the continue menu and shows the yes/no menu.
			switch (name)
			{
			case "start":
				Invoke ("MenuActive",0.5f);
			    StartNewGame();
				break;
					case "reset":
					    Invoke ("Menu2Active",0.3f);
					    Invoke ("YesNoMenuActive",0.5f);
					break;
				case "continue":
					Invoke ("Menu2Active",0.5f);
					Invoke ("LoadNextLevel",1.5f);
					break;
				case "yes":
					Invoke ("YesNoMenuActive",0.5f);
					// Confirming a reset discards the saved scene and starts again from level 2.
					currentlevel = 2;
					StartNewGame();
					break;
			case "no":
					Invoke ("YesNoMenuActive",0.5f);
					Invoke ("Menu2Active",1.0f);
					break;
			}
		}
	}
	
	void StartNewGame()
	{
		SetStaticData.ResetItemsStatus();
		ShipHorn.PlayDelayed(1.5f);
		Invoke ("StartSmoke",1.0f);
		Invoke ("ShipGo",2.0f);
		Invoke ("LoadNextLevel",12.0f);
	}
	
	void OnFingerUp(FingerUpEvent e)
	{
		if(ActiveButton.activeSelf)
		{
		    ActiveButton.SetActive (false);
		}
		if(ActiveYesNoButton.activeSelf)
		{
		   ActiveYesNoButton.SetActive(false);
		}
	}
	
	void OnFingerDown(FingerDownEvent e)
	{
		if(e.Selection != null)
		{
			string name= e.Selection.name;
			Vector3 pos = e.Selection.transform.position;
			// Offsets the highlight one unit along z from the pressed button.
			pos.z -= 1.0f;
			if(name == "reset" || name == "continue" || name == "start")
			{
				ActiveButton.transform.position = pos; 
		    	ActiveButton.SetActive(true);		
			}
			else if(name == "no" || name == "yes")
			{
				ActiveYesNoButton.transform.position = pos; 
			    ActiveYesNoButton.SetActive(true);
			}
		}
	}
	
	void StartSmoke()
	{
		Smoke1.emit = true;
		Smoke2.emit = true;
	}
	
	void ShipGo()
	{
		ShipMove = true;
	}
	void MenuActive()
	{
		StartGameMenu.SetActive(!StartGameMenu.activeSelf);
	}
	void YesNoMenuActive()
	{
		YesNoMenu.SetActive(!YesNoMenu.activeSelf);
	}
	
	void Menu2Active()
	{
		ContinueGameMenu.SetActive(!ContinueGameMenu.activeSelf);
	}
	
	void LoadNextLevel()
	{		
        Application.LoadLevel(currentlevel);
	}
	
	void Update () {
		if(ShipMove)
		{
			// Moves 0.03 units along -z per frame, starting from the position captured in Start,
			// so the speed depends on frame rate.
			pos.z -= 0.03f;
			Ship.position = pos;
		}
	}
}
