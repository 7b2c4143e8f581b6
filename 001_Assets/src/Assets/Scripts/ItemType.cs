/*
 * Static fields holding one item's name and its found and used flags.
 */
using UnityEngine;

[System.Serializable]
public static class ItemType {
	public static string ItemName;
	public static bool ItemFound, ItemUsed;
}
