/*
 * Collects WheelRun reports from child wheels; once every slot is flagged it saves progress, plays
 * a sound and shows a localized message the first time, then spins all wheels.
 */
using UnityEngine;
using I2.Loc;

public class WheelElewatorBoxMain : MonoBehaviour {
	public GameObject[] Wheels;
	bool[] WheelsStatus;
	public string MyMessage;
	bool WasStarted;
	string MyName;
	public AudioSource MySound;
	public Controls Con;
	void Start () {
		if (WheelsStatus == null)
			WheelsStatus = new bool[Wheels.Length];
		MyName = name;
		WasStarted = CheckPlayerPrefs ();

	}
	void SetPlayerPrefs(){
		PlayerPrefs.SetInt(MyName,1);
		PlayerPrefs.SetInt("ThirdFloor",1);
	}
	bool CheckPlayerPrefs(){
		bool was=PlayerPrefs.HasKey(MyName);
		return was;
	}
	void Message(){
		GameObject.Find ("PopupMessage").SendMessage ("showMessage", LocalizationManager.GetTermTranslation ("MSG_ELEVATOR"));
	}
	void WheelRun(int num){
		// A child's Start can send WheelRun before this Start runs, so the array is made here too.
		if (WheelsStatus == null)
			WheelsStatus = new bool[Wheels.Length];
		WheelsStatus [num] = true;
		if (AllWheelPlaced ()) {
			
			if(!WasStarted){
				MySound.Play();
			}
			// Checked before SetPlayerPrefs, so the message appears only on first completion.
			if(!CheckPlayerPrefs()){
				Invoke("Message",1.5f);
			}
			SetPlayerPrefs();
			Invoke ("RunWheels", 0.5f);
		}
	}
	bool AllWheelPlaced(){
		int cnt = 0;
		for (int i = 0; i<Wheels.Length; i++) {
			if(WheelsStatus[i]){
				cnt++;
			}
		}
		// An empty Wheels array counts as all placed.
		if (cnt == Wheels.Length) {
			return true;
		} else
			return false;
	}
	void RunWheels(){
		Con.Coding = false;
		Con.CodingKeys.SetActive (false);
		for (int i = 0; i<Wheels.Length; i++) {
			Wheels[i].SendMessage("StartRotate");
		}
	}
}
