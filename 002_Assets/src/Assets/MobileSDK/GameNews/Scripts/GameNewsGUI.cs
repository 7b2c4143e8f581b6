/*
 * Puts the popup object into the static gameNewsAd for GameNews to find and hides it on either
 * button; Yes also zeroes the remaining show count and opens the stored link.
 */
using UnityEngine;

using System;

[Serializable]
public class GameNewsGUI : MonoBehaviour {
	
	public GameObject gameNewsGO;
	[NonSerialized]
	public static GameObject gameNewsAd;
	
	public void Awake (){
		
		gameNewsAd = gameNewsGO;
		
	}
	
	public void yesButtonPressed(){

		gameNewsAd.SetActive(false);
		
		if (GameNews.newgameurl != string.Empty){
			
			PlayerPrefs.SetInt("gamenewsshow", 0);
			PlayerPrefs.Save();
			
			Application.OpenURL(GameNews.newgameurl);
		}
		
	}
	public void noButtonPressed(){
		
		gameNewsAd.SetActive(false);
	} 
}
