/*
 * Runs a barman. On Start it hides the component bottles once the Components pref exists, and it
 * shows again an emerald or wine bottle that was given but is neither used nor in use. Clicking
 * before the Components pref exists reveals the bottles after 0.8 s. GiveEmerald and OnOpen record
 * their gifts in PlayerPrefs and reveal the reward after a delay.
 */
using UnityEngine;

public class PoolBarman : MonoBehaviour {
	
	public GameObject BottleOfWine;
	public GameObject ComponentsBottles;
	public GameObject Emerald;
	
	void Start () {
		GetPlayerPrefs();
	}
	
	void GetPlayerPrefs()
	{
		if(PlayerPrefs.HasKey("Components"))
		{
			ComponentsBottles.SetActive(false);
		}
		if(PlayerPrefs.HasKey("GivedEmerald") && !SetStaticData.CheckItemUsed(Emerald.name) && !SetStaticData.CheckItemInUse(Emerald.name))
		{
			Emerald.SetActive(true);
		}
		if(PlayerPrefs.HasKey("GivedBottle") && !SetStaticData.CheckItemUsed(BottleOfWine.name) 
		   && !SetStaticData.CheckItemInUse(BottleOfWine.name))
		{
			BottleOfWine.SetActive(true);
		}
	}
	
	void SetEmeraldGivedPrefs()
	{
		PlayerPrefs.SetInt("GivedEmerald",1);
	}
	void SetBottleGivedPrefs()
	{
		PlayerPrefs.SetInt("GivedBottle",1);
	}
	
	void OnClick1()
	{
		if(!PlayerPrefs.HasKey("Components"))
		{
		    Invoke("ActivateComponents",0.8f);
		}
	}
	
	public void GiveEmerald()
	{
		Invoke("EmeraldOn",0.8f);
		SetEmeraldGivedPrefs();		
	}
	
	void EmeraldOn()
	{
		Emerald.SetActive(true);
	}
	
	void OnOpen(string name)
	{
		// Drops the five-character Item_ prefix to get the inventory name.
		string namekey = name.Substring(5);
		print(namekey + " is market as used");
		SetStaticData.SetInUse(namekey,false);
		SetStaticData.SetUsed(namekey,true);
		SetBottleGivedPrefs();
		Invoke("ActiveBottleOfWine",0.7f);
		
	}
	
	void ActiveBottleOfWine()
	{
		BottleOfWine.SetActive(true);
	}
	
	void ActivateComponents()
	{
		ComponentsBottles.SetActive(true);
	}
}
