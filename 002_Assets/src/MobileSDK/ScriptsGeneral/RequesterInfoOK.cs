/*
 * Configurable message box: open reads its texts, size and a callback from a Hashtable, then
 * scales in; OK sends the callback and scales out, deactivating when that tween completes.
 */
using UnityEngine;
using System.Collections;

using System;

[Serializable]
public class RequesterInfoOK : MonoBehaviour {
	
	private GameObject returnGO;
	private string returnFunc = string.Empty;
	
	public GameObject requesterGO;
	public UILabel headerText;
	public UILabel infoText;
	
	public void open(Hashtable parms) {
		// Header, Width and Height may be absent; Go and Func name the object and method that
		// receive true when OK is pressed.
		if (parms["Header"] != null) headerText.text = (string) parms["Header"];
		infoText.text = (string) parms["Info"];
		returnGO = (GameObject) parms["Go"];
		returnFunc = (string) parms["Func"];
		
		requesterGO.SetActive(true);
		
		GameObject spriteBG = GameObject.Find("RequesterInfoOK/Sprite-BG");
		// Width and Height pass through Convert.ToInt32, so either an int or a numeric string
		// works.
		if ((parms["Width"] != null) && (spriteBG != null)) ((UISprite) spriteBG.GetComponent(typeof(UISprite))).width = Convert.ToInt32(parms["Width"]);
		if ((parms["Height"] != null) && (spriteBG != null)) ((UISprite) spriteBG.GetComponent(typeof(UISprite))).height = Convert.ToInt32(parms["Height"]);
		
		transform.gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		iTween.ScaleTo(transform.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.6f, "islocal", true, "easetype", "easeOutBack"));
		
	}
	
	public void buttonOKPressed(){
		if ((returnGO != null) && (returnFunc != string.Empty)) returnGO.SendMessage(returnFunc, true);
		closeRequester();
	}
	
	public void closeRequester () {
		iTween.ScaleTo(transform.gameObject, iTween.Hash("scale", new Vector3(0.1f, 0.1f, 0.1f), "time", 0.3f, "islocal", true, "easetype", "easeInQuad", "oncompletetarget", gameObject, "oncomplete", "endCloseRequester"));
	}
	
	public void endCloseRequester () {
		requesterGO.SetActive(false);
	}
}
