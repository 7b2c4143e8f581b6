/*
 * Scripts a card game with a character. When an item is handed over, OnOpen marks it used, records
 * which reward was earned in PlayerPrefs and, after timed delays, deals the player's first cards
 * and opens a yes/no prompt. The prompt targets YesNoAnswer on this object, which reveals a chain
 * of card objects on Invoke timers and then the reward: the gold card if the handed key was
 * Item_FSMoney, the wine otherwise. On Start, CheckPrefs shows again a reward that was earned but
 * is neither used nor in use.
 */
using UnityEngine;
using System.Collections;

public class PockerMan : MonoBehaviour {
	
	public Controls Con;
	public GameObject MyMessageWindow;
	public string MyMessage;
	public string MyMessage2;
	public string MyMessage3;
	
	public GameObject My5;
	public GameObject My4;
	public GameObject NoMans6;
	public GameObject NoMans8;
	public GameObject NoMans10;
	public GameObject YesMans8;
	public GameObject YesMans10;
	public GameObject YesMy10;
	public GameObject MyGoldCard;
	public GameObject MyWine;
	
	private bool mesageshowed;
	private string MyName;
	private string KeyName;
	
	Hashtable param;
	
	void Start () {
		MyName = name;
		CheckPrefs();
	}

	void CheckPrefs()
	{
		// The gold card is checked first; because of the else, at most one reward is shown again.
		if(PlayerPrefs.HasKey("GoldCardGived") && !SetStaticData.CheckItemUsed(MyGoldCard.name)
		   && !SetStaticData.CheckItemInUse(MyGoldCard.name))
		{
			MyGoldCard.SetActive(true);
		}
		else if(PlayerPrefs.HasKey("WineGived") && !SetStaticData.CheckItemUsed(MyWine.name)
		        && !SetStaticData.CheckItemInUse(MyWine.name))
		{
			MyWine.SetActive(true);
		}
	}
	
	void OpenWine()
	{
		MyWine.SetActive(true);
	}
	void OpenGoldCard()
	{
		MyGoldCard.SetActive(true);
	}
	void OpenNo6()
	{
		NoMans6.SetActive(true);
	}
	void OpenNo8()
	{
		NoMans8.SetActive(true);
	}
	void OpenNo10()
	{
		NoMans10.SetActive(true);
	}
	void OpenYes8()
	{
		YesMans8.SetActive(true);
	}
	void OpenYes10()
	{
		YesMans10.SetActive(true);
	}
	
	void OpenMy10()
	{
		YesMy10.SetActive(true);
	}
	
	void OpenMyMessage()
	{
		// Passes the localized prompt, this object and the callback name YesNoAnswer to the
		// requester panel.
		param  = new Hashtable();
		param.Add("Info",I2.Loc.LocalizationManager.GetTermTranslation("MSG_POKER_NEWCARD"));
		param.Add("Go",gameObject);
		param.Add("Func","YesNoAnswer");		
		GameObject.Find("Panel-RequesterYesNo").SendMessage("open",param);
	}
	
	void OpenMy5()
	{
		My5.SetActive(true);
	}
	void OpenMy4()
	{
		My4.SetActive(true);
	}
	
	/// <summary>
	/// Card 4 appears at once, card 5 at 0.4 s, and the prompt at 2.4 s.
	/// </summary>
	void GiveFirstCards()
	{
		OpenMy4();
		Invoke("OpenMy5",0.4f);
		Invoke("OpenMyMessage",2.4f);
	}
	
	
	void OnClick1()
	{
		if(!mesageshowed)
		{
			GameObject.Find("PopupMessage").SendMessage("showMessage",I2.Loc.LocalizationManager.GetTermTranslation("MSG_POKER1"));	
		    mesageshowed = true;
		}
	}
	
	void WinMessage()
	{
		GameObject.Find("PopupMessage").SendMessage("showMessage",I2.Loc.LocalizationManager.GetTermTranslation("MSG_POKER2"));	
		
	}
	void ByeMessage()
	{
		
	}
	
	void OnOpen(string name)
	{
		mesageshowed = true;
		// KeyName must be set before SetPlayerPrefs, which reads it. Substring(5) drops the Item_
		// prefix, so Item_FSMoney becomes FSMoney.
		KeyName = name;		
		SetPlayerPrefs();
		string namekey = name.Substring(5);
		print(namekey + " is market as used");
		SetStaticData.SetInUse(namekey,false);
		SetStaticData.SetUsed(namekey,true);	
		Invoke("GiveFirstCards",1.0f);
		Con.ScalingPlanes.SetActive(false);
		Con.Events.SetActive(true);
		
	}
	
	/// <summary>
	/// Both answers show different cards but end with the win message and the same reward, on
	/// different timings.
	/// </summary>
	void YesNoAnswer(bool answer)
	{
		if(answer)
		{
			Invoke ("OpenMy10",0.8f);
			Invoke ("OpenYes10",1.5f);
			Invoke ("OpenYes8",1.9f);
			Invoke ("WinMessage",3.0f);
			print("KeyName " + KeyName);
			if(KeyName == "Item_FSMoney")
			{
				Invoke ("OpenGoldCard",4.3f);
			}
			else
			{
				Invoke ("OpenWine",4.3f);
			}
			Invoke ("ByeMessage",6.5f);
		}
		else
		{
			Invoke ("OpenNo6",0.8f);
			Invoke ("OpenNo8",1.5f);
			Invoke ("OpenNo10",1.9f);
			Invoke ("WinMessage",2.5f);
			if(KeyName == "Item_FSMoney")
			{
				Invoke ("OpenGoldCard",3.5f);
			}
			else
			{
				Invoke ("OpenWine",3.5f);
			}
			Invoke ("ByeMessage",6.5f);
		}
		Con.Events.SetActive(true);
	}
	
	void SetPlayerPrefs()
	{
		// Any key other than Item_FSMoney earns the wine.
		if(KeyName == "Item_FSMoney")
		{
		    PlayerPrefs.SetInt("GoldCardGived",1);
		}
		else
		{
			PlayerPrefs.SetInt("WineGived",1);
		}
	}
}
