/*
 * Handles a stone slot on a chest. OnOpen marks the placed item used, saves a pref keyed by this
 * object's name, sends PutStone to the parent and shows MyObj after 0.5 s. On Start, an existing
 * pref shows MyObj at once and hides this object.
 */
using UnityEngine;

public class StonesOnChestTop : MonoBehaviour {
	public GameObject MyObj;
	public GameObject MyParent;
	
	private string MyName;

	void Start () {
		MyName = name;
	    CheckPlayerPrefs();
	}
	
	void OnOpen(string name)
	{
		string namekey = name.Substring(5);
        print(namekey + " is market as used");
		SetStaticData.SetInUse(namekey,false);
		SetStaticData.SetUsed(namekey,true);
		SetPlayerPrefs();
		MyParenMessage();
		Invoke ("MyObjOn",0.5f);
	}
	
	void OnClick1()
	{
		
	}
	
	void MyObjOn()
	{
		if(MyObj != null)
		{
		   MyObj.SetActive(true);
		}
	}
	
	void MyParenMessage()
	{
		if(MyParent != null)
		{
		    MyParent.SendMessage("PutStone");
		}
	}
	
	void OffMe()
	{
		gameObject.SetActive(false);
	}
	
	void CheckPlayerPrefs()
	{
		if(PlayerPrefs.HasKey(MyName)) 
		{		  
			MyObjOn();
			OffMe();
		}
	}
	
	void SetPlayerPrefs()
	{
		PlayerPrefs.SetInt(MyName,1);
	}
}
