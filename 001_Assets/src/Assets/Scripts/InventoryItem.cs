using UnityEngine;

// an item of the item bar ("Drag and Drop Root/Item_<name>"): it comes in when taken (OnClick from TakeItem)
// and, dropped on an object that it opens, sends it OnOpen and leaves the bar
public class InventoryItem : UIDragDropItem {
	public GameObject[] Opens; // the objects this item opens

	public bool InBar { get { return PlayerPrefs.HasKey(name + "Used") && PlayerPrefs.GetInt(name + "Used") == 0; } }

	void OnClick () {
		PlayerPrefs.SetInt(name + "Used", 0);
	}

	void OnPress (bool pressed) {
		GameObject.Find("!_GUI").SendMessage(pressed ? "GUIPress" : "StopDragging");
	}

	protected override void OnDragDropRelease (GameObject surface) {
		if (InBar && System.Array.IndexOf(Opens, surface) >= 0) {
			PlayerPrefs.SetInt(name + "Used", 1);
			surface.SendMessage("OnOpen", name);
		}
	}
}
