using UnityEngine;

using System;

[Serializable]
public class GameOver : MonoBehaviour {
	
	
	public string[]  otherGamesAndroid_Id;
	public string[]  otherGamesIOS_Id;

	
	public GameObject gameOverScreen;

	public void Start() {
	}

	public void showGameOverScreen() {
		gameOverScreen.SetActive(true);
	}
	
	public void mainMenuButtonPressed(){
		PlayerPrefs.DeleteKey("Scene");
		Application.LoadLevel("StartScene");
	}
	
	public void rateButtonPressed(){
		
		
		#if UNITY_ANDROID
		Application.OpenURL("market://details?id="+GameObject.Find("GameFunctions").GetComponent<GameFunctions>().androidID);
		#endif
		
	}
	
	public void game1ButtonPressed(){
		
		downloadGame(0);
	}

	public void game2ButtonPressed(){
		downloadGame(1);
	}
	
	public void downloadGame(int id){
		

	Debug.Log("Android Game "+id+" ID: "+otherGamesAndroid_Id[id]);
	Application.OpenURL("market://details?id="+otherGamesAndroid_Id[id]);
	}
}
