/*
 * Animated two-page dialog: open scales it up from 0.1 to full size with page one showing, OK
 * fades page one out and page two in through iTween value callbacks, and closing scales it down
 * and, unless sendButtonPressed ran, opens the Panel-RequesterFan dialog.
 */
using UnityEngine;

using System;
using System.Linq;

[Serializable]
public class RequesterComingSoon : MonoBehaviour {
	
	public GameObject requesterGO;
	public GameObject page1;
	public GameObject page2;
	
	private GameObject activePanel;
	private bool submitted;
	
	public void Start () {
		
	}
	
	public void open () {
		requesterGO.SetActive(true);
		
		page1.SetActive(true);
		page2.SetActive(true);
		
		((UIPanel) page1.GetComponent(typeof(UIPanel))).alpha = 1.0f;
		((UIPanel) page2.GetComponent(typeof(UIPanel))).alpha = 0;
		
		page2.SetActive(false);

		
		transform.gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		iTween.ScaleTo(transform.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.6f, "islocal", true, "easetype", "easeOutBack"));
	}
	public void buttonOKPressed (){
		activePanel = page1;
		// Alpha goes from 1 to 0 on page1 through updateValue; tweenPage1Done then swaps the pages
		// and fades page2 back in.
		iTween.ValueTo(transform.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.5f, "onupdate", "updateValue", "oncomplete", "tweenPage1Done", "easetype", "easeOutQuad"));
	}
	public void closeRequester () {
		iTween.ScaleTo(transform.gameObject, iTween.Hash("scale", new Vector3(0.1f, 0.1f, 0.1f), "time", 0.3f, "islocal", true, "easetype", "easeInQuad", "oncompletetarget", gameObject, "oncomplete", "endCloseRequester"));
	}
	
	public void endCloseRequester () {
		requesterGO.SetActive(false);
		
		//if game requester has not been submitted then open fan panel
		if (!submitted) GameObject.Find("Panel-RequesterFan").SendMessage("open");
	}
	
	public void sendButtonPressed(string val) {
		Debug.Log("SendButtonPressed with value: "+val);
		submitted = true;
		closeRequester();
	}
	
	public void tweenPage1Done () {
		Debug.Log("Page1 Tween done");
		
		page1.SetActive(false);
		page2.SetActive(true);
		activePanel = page2;
		iTween.ValueTo(transform.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.5f, "onupdate", "updateValue", "easetype", "easeInQuad"));
	}
	
	/// <summary>
	/// Receives each tween step and applies it to whichever page activePanel points at.
	/// </summary>
	public void updateValue(float val) {
		((UIPanel) activePanel.GetComponent(typeof(UIPanel))).alpha = val;
	}
}
