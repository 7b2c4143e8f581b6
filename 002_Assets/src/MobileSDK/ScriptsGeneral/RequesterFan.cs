/*
 * Dialog that scales up from 0.1 to full size on open and back down on close, deactivating itself
 * when the shrink tween completes; the two fan buttons hide it at once and open a web view.
 */
using UnityEngine;

using System;

[Serializable]
public class RequesterFan : MonoBehaviour {
	
	public GameObject requesterGO;

	
	public void open () {
		requesterGO.SetActive(true);
		
		transform.gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		iTween.ScaleTo(transform.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.6f, "islocal", true, "easetype", "easeOutBack"));
	}
	
	
	public void closeRequester () {
		iTween.ScaleTo(transform.gameObject, iTween.Hash("scale", new Vector3(0.1f, 0.1f, 0.1f), "time", 0.3f, "islocal", true, "easetype", "easeInQuad", "oncompletetarget", gameObject, "oncomplete", "endCloseRequester"));
	}
	
	public void endCloseRequester () {
		requesterGO.SetActive(false);
	}
	
	public void fbFan() {
		// Hides the dialog directly, without the shrink animation, before opening the page.
		endCloseRequester();
		string url = "http://facebook.com/examplegamestudio";
		
		EtceteraAndroid.showWebView(url);
		
	}
	
	public void twFan() {
		endCloseRequester();
		string url = "http://twitter.com/examplegamestudio";
		EtceteraAndroid.showWebView(url);
	}
}
