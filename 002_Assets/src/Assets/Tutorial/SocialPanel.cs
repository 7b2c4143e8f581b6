/*
 * Forwards social button presses by method name to the tsFacebook object, asks GameFunctions to
 * handle rating, and shows or hides the social widget.
 */
using UnityEngine;

[System.Serializable]
public class SocialPanel : MonoBehaviour {
	public GameObject socialWidget;
	public GameObject offset;

	public virtual void fbButton() {
		doAction("fbButton");
	}

	public virtual void twButton() {
		doAction("twButton");
	}

	public virtual void smsButton() {
		doAction("smsButton");
	}

	public virtual void doAction(string action) {
		Debug.Log("Action="+action);
		GameObject go = GameObject.Find("tsFacebook");
		
		// If no tsFacebook object exists, the press is dropped after the log line above.
		if (go != null) go.SendMessage(action);

	}

	public virtual void rateButton() {
		GameObject.Find("GameFunctions").SendMessage("rateButtonPressed");
	}
	
	public virtual void show() {
		socialWidget.SetActive(true);
	}
	
	public virtual void hide() {
		// Hiding plays the offset tween backwards and does not deactivate socialWidget.
		if (offset != null) ((UITweener)offset.GetComponent(typeof(UITweener))).PlayReverse();
	}
}
