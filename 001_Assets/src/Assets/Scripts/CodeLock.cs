using UnityEngine;

// a lock with a code (a "Code"-tagged object beside its OpenItem): the keypad asks for the code and opens it on Uncoded
public class CodeLock : MonoBehaviour {
	public string Code;
	public string PasswordItem; // the item that tells the code
	public GameObject Keys;     // the keypad (CodingKeys)
	public Controls Con;

	string PrefsName () {
		return name + SetRoomsEventsName.RoomName + "uncoded";
	}

	void OnClick1 () {
		if (PlayerPrefs.HasKey(PrefsName()))
			return;
		Con.Coding = true;
		Keys.SetActive(true);
		Keys.SendMessage("SetCode", Code);
		Keys.SendMessage("SetCodingObject", gameObject);
		Keys.SendMessage("SetMeAsKeys");
	}

	void Uncoded () {
		PlayerPrefs.SetInt(PrefsName(), 1);
		PlayerPrefs.SetInt("Item_" + PasswordItem + "Used", 1);
		SendMessage("OnOpen", "Item_" + PasswordItem);
	}

	void WrongCode () {
		print(name + " stays locked");
	}
}
