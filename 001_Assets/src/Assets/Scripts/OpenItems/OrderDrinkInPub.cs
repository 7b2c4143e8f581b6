using UnityEngine;

public class OrderDrinkInPub : OpenItem {
	
	// Use this for initialization
	void Start () {
		
	}
	
	 void Update(){
	
		
	}
}
