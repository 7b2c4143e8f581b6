/*
 * Once per save, reacts to an older item being switched on: after two seconds it shows a localized
 * info panel, and after three it activates the card and records it in PlayerPrefs.
 */
using System.Collections;
using UnityEngine;

public class GiveMeCard : MonoBehaviour {

	public GameObject MyCard;
	public string MyMessage;

	string MyName;

	// Use this for initialization
	void Start () {
		MyName = name;
	}

	void SetPlayerPrefs()
	{
		PlayerPrefs.SetInt(MyName, 1);
	}

	bool GetPlayerPrefs()
	{
		// The key's presence, not its value, marks the card as given; SetPlayerPrefs always writes
		// 1.
		bool found = PlayerPrefs.HasKey(MyName); 

		return found;
	}

	void GiveCard()
	{
		MyCard.SetActive(true); 
		SetPlayerPrefs();
	}

	void TellMe()
	{
        Hashtable InputParams = new Hashtable();

        InputParams.Add("Info", I2.Loc.LocalizationManager.GetTermTranslation("MSG_GET_WALLET"));

        // requester ok masage
        GameObject.Find("Panel-RequesterInfoOK").SendMessage("open", InputParams); 
	}

	void OlderItemOnOff(bool ON)
	{
		if(!GetPlayerPrefs())
		{
			if(ON)
			{
				Invoke("TellMe", 2);
				Invoke("GiveCard", 3);
			}
		}
	}

	 void Update(){


	}
}
