/*
 * Holds shared cocktail-making counters and messages: ResetComponents zeroes both counters, and
 * SetPrefs stores a Components flag of 1 in PlayerPrefs.
 */
using UnityEngine;

public static class Cocktail  {
	
	public static int  Components;
	public static bool CocktailMaking;
	public static int NumberOfComponents;
	public static string OkMessage = "Correct!";
	public static string WrongMessage = "Thats not correct";
	
	public static void ResetComponents()
	{
		Components = 0;
		NumberOfComponents = 0;
	}
	public static void SetPrefs()
	{
		PlayerPrefs.SetInt("Components",1);
	}
	
}
