/*
 * Guards an object that opens with a card. Its unlocked state is kept in PlayerPrefs under the
 * object's name plus "LOCK". Start restores that state. OnOpen unlocks it, marks the used item and
 * forwards the open. OnClick1 either re-opens the guarded object or shows a localized message.
 */
using UnityEngine;

public class DiscoGuard : MonoBehaviour {
    public GameObject MyGuardObject;
    private string MyName;
    public bool UNLOCKED = false;
    public string MyMessage;

	void Start () {
        MyName = name;
        CheckMyLockStatus();
	}

   public void CheckMyLockStatus() {
        string LockName = MyName+"LOCK";        
        if (PlayerPrefs.HasKey(LockName)) {
            UNLOCKED = true;
            print("DiscoGuard UNLOCKED");
        }
    }

   public void OnOpen(string name) { //Open by PR card        
       string LockName = MyName + "LOCK";

       MyGuardObject.SendMessage("OnOpen", "1111_PRGoldCard");
       // Drops the first five characters of the passed name. For example, "1111_PRGoldCard"
       // becomes "PRGoldCard", which is the item then marked as used and no longer in use.
       string itemname = name.Substring(5);
       print(itemname + " is market as used");
       SetStaticData.SetInUse(itemname, false);
       SetStaticData.SetUsed(itemname, true);

       // Saving the key makes CheckMyLockStatus report unlocked on later loads.
       PlayerPrefs.SetInt(LockName, 1);
       UNLOCKED = true;
    }

    void OnClick1() {
        if (UNLOCKED) {
            MyGuardObject.SendMessage("OnOpen", "1111_PRGoldCard");
        } else {
            GameObject.Find("PopupMessage").SendMessage("showMessage", I2.Loc.LocalizationManager.GetTermTranslation("MSG_DISCO"));
        }
    }
}
