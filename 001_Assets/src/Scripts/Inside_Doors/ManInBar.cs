using UnityEngine;

public class ManInBar : MonoBehaviour
{
    public string MyMessage;
    public GameObject MyInsideObj, 
        MyGlasses, 
        MyMoney;

    void Start()
    {
        CheckPlayerPrefs();
    }

    void OnClick1()
    {
        if (MyMessage != string.Empty)
            GameObject.Find("PopupMessage").SendMessage("showMessage", MyMessage + " x1");
    }

	void OnOpen(string name)
	{
        // Saved first, so a reload during the delays still hides the man and restores items not
        // yet taken.
        SetPlayerPrefs();

		// make this name short to search in arrays
		string Key = name.Substring(5);
		
		// set the InUse found key item - false and now used
		SetStaticData.SetInUse(Key, false);
		SetStaticData.SetUsed (Key, true);


        if (MyInsideObj != null)
			MyInsideObj.SetActive(true);
		
		// Glasses at 0.5 s, money at 1.8 s, then the man hides at 2 s.
		Invoke("GlassesOn", 0.5f);
        Invoke("MoneyOn", 1.8f);
		Invoke("OffMe", 2f);
	}

	void MoneyOn()
	{
        if (MyMoney != null)
            MyMoney.SetActive(true);
	}

	void GlassesOn()
	{
        if (MyGlasses != null)
            MyGlasses.SetActive(true);
	}

	void OffMe()
	{
		gameObject.SetActive(false);
	}

    // remember that the man was served
    void SetPlayerPrefs()
    {
        // The key is the bare object name, with no room suffix added.
        PlayerPrefs.SetInt(name, 1);
    }

    // if already served show the items not taken yet and hide the man
    void CheckPlayerPrefs()
    {
        if (PlayerPrefs.HasKey(name))
        {
            if (MyMoney != null && !SetStaticData.CheckItemUsed(MyMoney.name) && !SetStaticData.CheckItemInUse(MyMoney.name))
                MyMoney.SetActive(true);

            if (MyGlasses != null && !SetStaticData.CheckItemUsed(MyGlasses.name) && !SetStaticData.CheckItemInUse(MyGlasses.name))
                MyGlasses.SetActive(true);

            gameObject.SetActive(false);
        }
    }
}
