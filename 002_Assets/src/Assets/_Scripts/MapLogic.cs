/*
 * Indexes the hint map at start and later shows the room and marker for a named item. Start walks
 * Floor1 to Floor3 and records each item marker with its floor and room index in parallel arrays;
 * showHintOnMap searches them and exitButton hides what it showed. The menu methods send a
 * localized menu request and route the choice by comparing it with the same translated terms.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MapLogic : MonoBehaviour {

	/// <summary>
	/// Parallel arrays indexed by hint number, sized for 100 hints and 18 rooms; more children than
	/// that would go out of range.
	/// </summary>
	private GameObject[] hintObj;
	private string[] hintName;
	private int[] hintAtFloor;
	private int[] itemInRoom;
	private GameObject[] roomObj;

	private GameObject currentRoom;
	private GameObject currentHint;

	public UILabel mapInfoText;
	public GameObject hintMap;
	public GameObject inGameButtons;
	
	
	public virtual void Start() {
		hintObj = new GameObject[100];
		hintName = new string[100];
		hintAtFloor = new int[100];
		itemInRoom = new int[100];
		roomObj = new GameObject[18];
		
		// GameObject.Find does not return inactive objects, so the map is active only while it is
		// indexed.
		hintMap.SetActive(true);
		int i;
		GameObject go = null;
		var cntHint = 0;
		var roomCnt = 0;
		// Room indices run on across floors: if Floor1 has 6 rooms, the first room of Floor2 gets
		// index 6.
		for (i = 1; i < 4; i++) {
			go = GameObject.Find("HintMap/Floor"+i);
			foreach(Transform tr in go.transform) {
				roomObj[roomCnt] = tr.gameObject;
				foreach (Transform tr2 in tr) {
					hintObj[cntHint] = tr2.gameObject;
					hintName[cntHint] = tr2.name;
					hintAtFloor[cntHint] = i;
					itemInRoom[cntHint] = roomCnt;
					cntHint ++;
				}
				roomCnt ++;
			}
		}
		hintMap.SetActive(false);
	}
	
	
	public virtual void exitButton()  {
		// Needs an earlier successful showHintOnMap, otherwise currentHint and currentRoom are
		// null.
		currentHint.SetActive(false);
		currentRoom.SetActive(false);
		hintMap.SetActive(false);
		inGameButtons.SetActive(true);
	}
	
	
	public virtual void showHint(string item) {
		GameObject.Find("HintsPurchase").SendMessage("helperClicked", item);
	}
	
	public virtual void showHintOnMap(string item)  {
		inGameButtons.SetActive(false);
		// Markers are named with an Item_ prefix, so "Key" matches the child "Item_Key".
		item = "Item_" + item;
		int i;
		var foundat = -1;
		for (i = 0; i < hintName.Length; i++) {
			// There is no break, so with duplicate names the last match wins.
			if (item == hintName[i]) foundat = i;
		}
		
		if (foundat > -1) {
			hintMap.SetActive(true);
			currentRoom = roomObj[itemInRoom[foundat]];
			currentRoom.SetActive(true);
			currentHint = hintObj[foundat];
			currentHint.SetActive(true);
			
			string roomName = currentRoom.name;
			// A room named "Room12" becomes the translated ROOM term plus " 12"; other names show
			// unchanged.
			if (currentRoom.name.Length > 4 && currentRoom.name.Substring(0,4) == "Room") roomName = I2.Loc.LocalizationManager.GetTermTranslation("ROOM") + " " + currentRoom.name.Substring(4);
			var txt = I2.Loc.LocalizationManager.GetTermTranslation("FLOOR") + " " + hintAtFloor[foundat] +  " - " + roomName;
			
			mapInfoText.text = txt;
		}
	}
	
	
	public virtual void menuButtonPressed() {	
		
		var hash = new Hashtable() {
			 { "Menu", I2.Loc.LocalizationManager.GetTermTranslation("MAINMENU") + "," + I2.Loc.LocalizationManager.GetTermTranslation("MAP") + "," + I2.Loc.LocalizationManager.GetTermTranslation("INSTRUCTIONS") },
			 { "Go", gameObject },
			 { "Func", "menuItemSelected" }
			};

		GameObject.Find("Panel-RequesterMenu").SendMessage("open", hash);
	}
	
	public virtual void menuItemSelected(string menu) {
		StartCoroutine("waitAndDoMenu", menu);
	}
	
	public virtual System.Collections.IEnumerator waitAndDoMenu(string menu) {
		if (menu == I2.Loc.LocalizationManager.GetTermTranslation("MAINMENU")) Application.LoadLevel("StartScene");
		if (menu == I2.Loc.LocalizationManager.GetTermTranslation("MAP")) GameObject.Find("!_GUI").SendMessage("NGUI_MapButtonPressed");
		if (menu == I2.Loc.LocalizationManager.GetTermTranslation("INSTRUCTIONS")) {
			yield return new WaitForSeconds(0.3f);
			GameObject.Find("Panel-Instructions").SendMessage("showInstructions", "Page1");
		}
	}
	
		
	public virtual void mapButtonPressed() {
		GameObject.Find("!_GUI").SendMessage("NGUI_MapButtonPressed");
	}

	public virtual void hintButtonPressed() {
		GameObject.Find("!_GUI").SendMessage("NGUI_HintButtonPressed");
	}

}
