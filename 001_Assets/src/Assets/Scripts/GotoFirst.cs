using UnityEngine;

public class GotoFirst : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Game Over 
		GameObject.Find("Panel-GameOver").SendMessage("showGameOverScreen");
		// Both named objects must exist in the scene when it starts.
		GameObject.Find("GameFunctions").SendMessage("resetPlayerPrefs");
	}
}
