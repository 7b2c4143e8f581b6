/*
 * Shows a popup label by moving this object to y = 0, and hides it by moving it to y = -5000,
 * either on button press or automatically 3.5 s after showing.
 */
using UnityEngine;

[System.Serializable]
public class Messages : MonoBehaviour {
	
	public virtual void showMessage(string message) {
		var yPos = 0;
		transform.gameObject.transform.localPosition = new Vector3(transform.gameObject.transform.localPosition.x, yPos, transform.gameObject.transform.localPosition.z);
		((UILabel)GameObject.Find("PopupMessage/Label").GetComponent(typeof(UILabel))).text = message;
		Invoke("messageButtonPressed", 3.5f);
	}
	
	public virtual void messageButtonPressed() {
		var yPos = -5000;
		transform.gameObject.transform.localPosition = new Vector3(transform.gameObject.transform.localPosition.x, yPos, transform.gameObject.transform.localPosition.z);
	}
}
