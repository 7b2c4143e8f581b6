/*
 * Holds a fixed table of item names in a static array, which SetHintList can overwrite element by
 * element from a given list.
 */
using UnityEngine;

// only for original english version
public static class HintList  {

	static int ItemNumber;




	static string[] ItemNames = {"AccessCard104", "BarScrewdriver", "BarMoney", "CorridorKey", "Emerald", "FSAccessCard",
        "FSTweezers", "FSMoney", "FSKey1", "FSKey2", "FS104Key", "FS104Coins", "FS108Wallet",
        "FSPassword5959", "Fuse", "Glasses", "HelicopterKey", "MSC208Key", "MSCHook1", "MSC205Lockpick",
        "MSC209Plunger", "MSC307Control", "MSC307Key", "MSC307Code5544", "PubCardKey108", "PRGoldCard",
        "ReceptionKey3", "RecPassword9112", "RecKey", "RecMagnet", "Ruby", "Saffire", "UnbrakoTool", "WineBottle" };
		
	public static void SetHintList(string[] items)
	{
		// Copying happens only while the first slot is null; each entry of items goes to the same
		// index, so items must not be longer than the 34 names here.
		if(ItemNames[0] == null)
		{
		for(int i = 0; i < items.Length; i++)
		{
			ItemNames[i] = items[i];
		}
		}	
	
	}

}
