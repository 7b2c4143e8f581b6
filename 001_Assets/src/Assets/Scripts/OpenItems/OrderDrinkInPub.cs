using UnityEngine;

public class OrderDrinkInPub : OpenItem {
	
	// Use this for initialization
	new void Start () {
		// Hides OpenItem.Start. Calling base keeps the lock and open-state restore.
		base.Start();
	}
	
	 void Update(){
	
		
	}
}
