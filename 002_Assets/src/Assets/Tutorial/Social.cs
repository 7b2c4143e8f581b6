/*
 * Builds a share message once, after a short delay, from the store IDs, optional short links and
 * game name on the GameFunctions object, then hands it to the Facebook, Twitter, SMS and email
 * actions. The message is set only when the Start coroutine finishes, so the button handlers rely
 * on it having run to the end. It also opens a review prompt and fan pages in a web view, and
 * slides the Panel-Social panel in and out with iTween.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Social : MonoBehaviour {
	
	private string socialMessage;
	private GameObject gameFunctions;
	
	public virtual System.Collections.IEnumerator Start() {
		// GameFunctions is looked up only after this 0.8 s wait; the stored reference is reused
		// later by sendEmail and rateButton.
		yield return new WaitForSeconds(0.8f);
		gameFunctions = GameObject.Find("GameFunctions");
		string androidLink = "https://play.google.com/store/apps/details?id="+((GameFunctions)gameFunctions.GetComponent(typeof(GameFunctions))).androidID;
		string iosLink = "https://itunes.apple.com/app/id"+((GameFunctions)gameFunctions.GetComponent(typeof(GameFunctions))).iTunesID;
		// A non-empty short link replaces the full store link for that platform.
		if (((GameFunctions)gameFunctions.GetComponent(typeof(GameFunctions))).bitlyAndroid != string.Empty) androidLink = ((GameFunctions)gameFunctions.GetComponent(typeof(GameFunctions))).bitlyAndroid;
		if (((GameFunctions)gameFunctions.GetComponent(typeof(GameFunctions))).bitlyIOS != string.Empty) iosLink = ((GameFunctions)gameFunctions.GetComponent(typeof(GameFunctions))).bitlyIOS;		
		socialMessage="New Cool Christmas Game: '" + ((GameFunctions)gameFunctions.GetComponent(typeof(GameFunctions))).gameName + "' - iPhone/iPad: " + iosLink + " , Android: "+androidLink;
		// When isAmasonStore is set, the message is replaced entirely and lists only the alternate
		// store link built from androidID.
		if (((GameFunctions)gameFunctions.GetComponent(typeof(GameFunctions))).isAmasonStore) socialMessage="New Cool Game: '" + ((GameFunctions)gameFunctions.GetComponent(typeof(GameFunctions))).gameName +"' , Amazon Store: http://www.amazon.com/gp/mas/dl/android?p="+((GameFunctions)gameFunctions.GetComponent(typeof(GameFunctions))).androidID;
	}

	public virtual void fbButton() {
		// SendMessage looks for doFacebook on the components of this same GameObject.
		gameObject.SendMessage("doFacebook", socialMessage);
	}

	public virtual void twButton() {
		gameObject.SendMessage("doTwitter", socialMessage);
	}

	public virtual void smsButton() {
		// Falls back to the email composer when the device cannot send SMS.
		if (!EtceteraAndroid.isSMSComposerAvailable()) {
			sendEmail();
		} else {
			EtceteraAndroid.showSMSComposer(socialMessage);
		
		}
	}
	
	public virtual void sendEmail() {
		EtceteraAndroid.showEmailComposer("", ((GameFunctions)gameFunctions.GetComponent(typeof(GameFunctions))).gameName, socialMessage, true);
	}
	
	public virtual void rateButton() {
		var title = "Help us help you";
		var message = "We appreciate your feedback, please rate this Game so we can make it even better:)";
		EtceteraAndroid.askForReviewNow(title, message, ((GameFunctions)gameFunctions.GetComponent(typeof(GameFunctions))).isAmasonStore);
		
	}
	
	public virtual void fbFan() {
		string facebookUrl = "http://facebook.com/dormeza";
		EtceteraAndroid.showWebView(facebookUrl);
	}

	public virtual void twFan() {
		string twitterUrl = "http://twitter.com/dormeza";
		EtceteraAndroid.showWebView(twitterUrl);
	}
	
	public virtual void showHideSocial(bool show) {
		GameObject go = GameObject.Find("Panel-Social");
		
		if (show) {
			// Showing first snaps the panel to x = -140, the hidden position, then tweens it to x
			// = 0 over 0.8 s; hiding tweens it back to -140 from wherever it is.
			go.transform.localPosition = new Vector3(-140, go.transform.localPosition.y, go.transform.localPosition.z);
			iTween.MoveTo(go, new Hashtable() { 
						 { "x", 0 },
						 { "time", 0.8f }, 
						 { "islocal", true }, 
						 { "easetype", "easeOutQuad" }
			    });
		} else {
			iTween.MoveTo(go, new Hashtable() { 
						 { "x", -140 },
						 { "time", 0.8f }, 
						 { "islocal", true }, 
						 { "easetype", "easeInQuad" }
			    });
		}
	}
}
