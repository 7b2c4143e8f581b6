/*
 * Keeps a global table of inventory items addressed by position. SetItemsName must run first: it
 * builds the name array, two parallel flag arrays (in use and used) and the name-to-index
 * dictionary. Scene scripts then change the flags by name through SetInUse and SetUsed. The Min
 * and Max helpers scan those flags to find how far play has progressed, and HintException uses
 * them to choose which hint to send to the Panel-Map object. StartPlaceCurrentEvents rebuilds the
 * flags from PlayerPrefs keys of the form Item_<name>Used, and the hint switch and a camera
 * position are also stored here.
 */
using UnityEngine;
using System.Collections.Generic;

public static class SetStaticData  {
	
	private static int camerapos;
	
	private static string[] ItemNames;
	public static bool[] ItemInUse;
	public static bool[] ItemUsed;
	
	public static Dictionary<string,int> ItemNamesList = new Dictionary<string, int>();
	public static bool HintEnable;
	
	public static void EnableHints(bool b)
	{
		HintEnable = b;
		// Stores 1 for enabled and 0 for disabled under HintEnable.
		int i = !b?0:1;
		PlayerPrefs.SetInt("HintEnable",i);
	}
	
	public static void CheckHintPrefs()
	{
		// A missing key defaults to disabled, and EnableHints then writes that 0 back.
		if(PlayerPrefs.HasKey("HintEnable"))
		{
			int i =PlayerPrefs.GetInt("HintEnable");
			// Any stored value other than 1 counts as disabled.
			bool b = i==1?true:false;
			EnableHints(b);
		}
		else 
		{
			EnableHints(false);
		}
	}			
	
	public static void SetCameraPos(int num)
	{
		camerapos = num;
	}
	
	public static int GetCameraPos()
	{
		return camerapos;
	}
	
	/// <summary>
	/// Reallocates all three arrays at the new length, so earlier flags are discarded and every
	/// item starts neither in use nor used.
	/// </summary>
	public static void SetItemsName(params string[] Names)
	{
		ItemNames = new string[Names.Length];
		ItemInUse = new bool[Names.Length];
		ItemUsed = new bool[Names.Length];
		for(int i = 0; i < Names.Length; i++)
		{
		    ItemNames[i] = Names[i];
		}
		SetNamesDictionary();
	}
	
	public static void SetNamesDictionary()
	{
		for(int i = 0; i < ItemNames.Length; i++)
		{ 
			// A duplicate name keeps the later index; for the names A, B, A, the name A maps to 2.
			ItemNamesList[ItemNames[i]] = i;
		}
	}
	
	public static void SetInUse(string name, bool set)
	{
		// Unknown names are ignored without any effect.
		if(ItemNamesList.ContainsKey(name))
		{		   
		    ItemInUse[ItemNamesList[name]] = set;
		}
	}
	
	public static void SetUsed(string name, bool set)
	{
		if(ItemNamesList.ContainsKey(name))
		{
			ItemUsed[ItemNamesList[name]] = set;			
			
			Debug.Log ("Used "+name + "  num "+ ItemNamesList[name] + " " +set);
			// Also reports "name(index)" to the AdC object through registerEvent, then notifies
			// !_Main unless the Tutorial pref is -1. A missing Tutorial key reads as 0, so the
			// notice is still sent.
			GameObject.Find ("AdC").SendMessage("registerEvent",name + "(" + ItemNamesList[name] + ")");
			if(PlayerPrefs.GetInt("Tutorial")!=-1)
			{
			   GameObject go = GameObject.Find("!_Main");
			   if(go != null)
			   {
				   go.SendMessage("inventoryItemUsed",name);
			   }
			}
		}
	}
	
	/// <summary>
	/// Returns the first used index. It also returns 0 when nothing is used, so item 0 being used
	/// and no item used give the same result.
	/// </summary>
	public static int MinUsedItem()
	{
		int num = 0;
		for(byte i = 0; i < ItemUsed.Length; i++)
		{
			if(ItemUsed[i])
			{
			    num = i;
				break;
			}
		}		
		return num;
	}
	
	/// <summary>
	/// Returns the last index i, starting at 1, where items i and i+1 are both used. With used
	/// flags at 1, 2, 3 and 5 it returns 2, and it returns 0 when no such pair exists.
	/// </summary>
	public static int MaxUniterruptUsedItem()
	{
		int num = 0;
		for(byte i = 1; i < ItemUsed.Length-1; i++)
		{
			if(ItemUsed[i] && ItemUsed[i+1])
			{
			    num = i;
			}
		}		
		return num;
	}
	
	/// <summary>
	/// Returns the last used index, or 0 when none is used.
	/// </summary>
	public static int MaxUsedItem()
	{
		int num = 0;
		for(byte i = 0; i < ItemUsed.Length; i++)
		{
			if(ItemUsed[i])
			{
			    num = i;
			}
		}		
		return num;
	}
	
	/// <summary>
	/// Same as above, limited to indices 0 through num inclusive, so num must be less than
	/// ItemUsed.Length.
	/// </summary>
	public static int MaxUsedItem(int num)
	{
		int result = 0;
		for(byte i = 0; i < num + 1; i++)
		{
			if(ItemUsed[i])
			{
			    result = i;
			}
		}		
		return result;
	}
	
	/// <summary>
	/// Returns the last in-use index, or 0 when none is in use.
	/// </summary>
	public static int MaxInUseItem()
	{
		int num = 0;
		for(int i = 0; i < ItemInUse.Length; i++)
		{
			if(ItemInUse[i])
			{
				num = i;
			}
		}		
		return num;
	}
	
	public static bool CheckItemInUse(string name)
	{
		bool returnvalue = false;
		// Unknown names give false.
		if(ItemNamesList.ContainsKey(name))
		{
			returnvalue = ItemInUse[ItemNamesList[name]];
		}
		return returnvalue;
	}
	public static bool CheckItemUsed(string name)
	{
		bool returnvalue = false;
		if(ItemNamesList.ContainsKey(name))
		{
		    returnvalue = ItemUsed[ItemNamesList[name]];
		}
		return returnvalue;
	}
	
	public static void ResetItemsStatus()
	{
		// Only ItemUsed is null-checked; ItemInUse is allocated alongside it with the same length.
		if(ItemUsed != null)
		{
			for(int i = 0; i < ItemUsed.Length; i++)
			{
				ItemUsed[i] = false;
				ItemInUse[i] = false;
			}
		}				
	}
	
	/// <summary>
	/// Returns the first gap below the highest used index, or that index plus one when there is no
	/// gap. Used at 0, 1 and 3 gives 2; used at 0, 1 and 2 gives 3; nothing used gives 1.
	/// </summary>
	public static int CheckMissedUsedItems()
	{
		int last6 = MaxUsedItem();
		int num = MaxUsedItem() + 1;
		for(int i = 0; i < last6; i++)
		{
			if(!ItemUsed[i])
			{
				num = i;
				break;
			}
		}
		return num;
	}
	
	/// <summary>
	/// Returns the first in-use index at or after num, or -1 when there is none.
	/// </summary>
	public static int MinItemInUse(int num)
	{
		int number = -1;
		for(int i = num; i < ItemInUse.Length; i++)
		{
			if(ItemInUse[i])
			{
				number = i;
				break;
			}
		}				
		return number;		
	}
	
	/// <summary>
	/// Returns the first item that is neither used nor in use, or -1 when every item has been
	/// touched.
	/// </summary>
	public static int MinNotUsedIten()
	{
		for(int i = 0; i < ItemNames.Length; i++)
		{
			if(!ItemUsed[i] && !ItemInUse[i])
			{
				return i;
			}
		}		
		return -1;
	}
	
	private static string PrefsName(string name)
	{
		// Other scripts strip the five-character Item_ prefix from such names to get back the
		// inventory name.
		string pname = "Item_" + name + "Used";
		return pname;
	}
	
	/// <summary>
	/// Does not clear the flags first. A stored 0 sets in use, a stored 1 sets used, and other
	/// values or missing keys leave the flags as they are.
	/// </summary>
	public static void StartPlaceCurrentEvents()
	{
		int count = 0;
		int count2 = 0;
		for(int i = 0; i < ItemNames.Length; i++)
		{
			string name = PrefsName(ItemNames[i]);
			if(PlayerPrefs.HasKey(name))
			{
				int num = PlayerPrefs.GetInt (name);
				if(num == 0)
				{
					ItemInUse[i] = true;
					count2++;
				}
				else if(num == 1)
				{								
					ItemUsed[i] = true;
					count++;
				}
			}	
		}
	}
	
	/// <summary>
	/// Takes the first in-use item and, for a few specific indices, sends showHint with either a
	/// prerequisite item's name or an item name followed by "Use". Any other index, including -1,
	/// sends nothing. For example, in case 9 with item 6 used, the hint is "&lt;item 9&gt;Use";
	/// otherwise it is item 6.
	/// </summary>
	public static void HintException()
	{
		int num = MinItemInUse(0);
		switch (num)
		{
			case 11:
				if(!ItemUsed[10])
			    {			   
				    if(ItemInUse[10])
					{
					   GameObject.Find("Panel-Map").SendMessage("showHint",ItemNames[10] + "Use");
					}
					else
					{
					   GameObject.Find("Panel-Map").SendMessage("showHint",ItemNames[10]);
					}
			    }
			    else
			    {
				    GameObject.Find("Panel-Map").SendMessage("showHint",ItemNames[11] + "Use");
			    }
				break;
			case 9:
				if(ItemUsed[6])
				{
					GameObject.Find("Panel-Map").SendMessage("showHint",ItemNames[9] + "Use");
				}
				else
				{
					GameObject.Find("Panel-Map").SendMessage("showHint",ItemNames[6]);	
				}
				break;
			case 15:
				if(!ItemUsed[12])
			    {
			        GameObject.Find("Panel-Map").SendMessage("showHint",ItemNames[12]);
			    }
			    else
			    {
			        GameObject.Find("Panel-Map").SendMessage("showHint",ItemNames[15] + "Use");
			    }
				break;
			case 16:
				if(!ItemUsed[15])
				{
					// Hints the item after the last used one among indices 0 to 14.
					GameObject.Find("Panel-Map").SendMessage("showHint",ItemNames[MaxUsedItem(14)+1]);
				}
				else
				{
					GameObject.Find("Panel-Map").SendMessage("showHint",ItemNames[MinItemInUse(0)] + "Use");
				}
				break;
			case 22:
				if(!ItemUsed[18] && !ItemInUse[18])
				{
				    // The Safe_Door208uncoded pref decides whether item 18 should be found or
				    // used.
				    if(!PlayerPrefs.HasKey("Safe_Door208uncoded"))
					{
						GameObject.Find("Panel-Map").SendMessage("showHint",ItemNames[18]);
					}
					else
					{
						GameObject.Find("Panel-Map").SendMessage("showHint",ItemNames[18] + "Use");
					}
				}
				else if(!ItemUsed[19] && !ItemInUse[19])
				{
					GameObject.Find("Panel-Map").SendMessage("showHint",ItemNames[19]);
				}
				else
				{
					GameObject.Find("Panel-Map").SendMessage("showHint",ItemNames[22] + "Use");
				}
				break;
			case 23:
				if(!ItemUsed[21])
				{
					GameObject.Find("Panel-Map").SendMessage("showHint",ItemNames[21]);
				}
				else if(!ItemUsed[22])
				{
					GameObject.Find("Panel-Map").SendMessage("showHint",ItemNames[22]);
				}
				else 
				{
					GameObject.Find("Panel-Map").SendMessage("showHint",ItemNames[23] + "Use");
				}
				break;
			case 20:
				if(!ItemUsed[21] && !ItemInUse[21])
				{
				    GameObject.Find("Panel-Map").SendMessage("showHint",ItemNames[21]);
				}
				else if(!ItemInUse[22])
				{
					GameObject.Find("Panel-Map").SendMessage("showHint",ItemNames[22]);
				}
				else
				{
					GameObject.Find("Panel-Map").SendMessage("showHint",ItemNames[20] + "Use");
				}
				break;
		}
	}	
}
