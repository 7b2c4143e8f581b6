/*
 * Tracks the player's hint count under the PlayerPrefs key "h" and drives three overlay panels:
 * purchase, hint requester and loading. Each panel is shown by setting its local y to 0 and hidden
 * by moving it to -5000. helperClicked chooses between showing the last hint again for free,
 * asking to spend one, or offering a purchase, and hintsRequesterYes shows the hint on the map and
 * spends it. Purchases go to the Billing object and come back through hintsPurchased, while
 * updateHints takes totals from other objects. Finger gestures are off whenever a panel covers the
 * screen.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Hints : MonoBehaviour
{
	
	// Hints management
	
	private	int hints;
	public GameObject fingerGestures;
	/// <summary>
	/// Name of the last paid-for hint, saved as "lastHint"; asking for it again costs nothing.
	/// </summary>
	private string lastHint = string.Empty;
	/// <summary>
	/// Set by helperClicked and never cleared in this class, so after the first helper click
	/// updateHints opens the requester instead of the popup.
	/// </summary>
	private string askHint = string.Empty;
	/// <summary>
	/// Decided on each click in helperClicked and read later by hintsRequesterYes to know whether
	/// to charge.
	/// </summary>
	private bool use1Hint = true;
	private bool canShowBanner = true;
	
	// Use this for initialization
    public virtual void Awake() {
		fingerGestures = GameObject.Find("!_FingerGestureObj");
	}
	
    public virtual IEnumerator  Start() {
		if ( PlayerPrefs.HasKey("h") )
		{
			hints = PlayerPrefs.GetInt("h");
		} 
		else
		{
			// A first run starts with one hint and saves it.
			hints = 1;
			PlayerPrefs.SetInt("h", hints);
			PlayerPrefs.Save();		
		}
		
		if ( PlayerPrefs.HasKey("lastHint") )
		{
			lastHint = PlayerPrefs.GetString("lastHint");
		} 
		
		// After 1.5 seconds the finger-gesture object is looked up again and GameFunctions is
		// asked to fill the price labels; if no GameFunctions object exists, go is null and
		// SendMessage throws.
		yield return new WaitForSeconds(1.5f);

		if (fingerGestures==null)
			fingerGestures = GameObject.Find("!_FingerGestureObj");

		GameObject go = GameObject.Find("GameFunctions");
		go.SendMessage("setPriceLabels");
			
	}
	
	/// <summary>
	/// Same transformation as GameFunctions.removeLineBreak: each character with code 160 becomes a
	/// space.
	/// </summary>
	public virtual string removeLineBreak(string priceItem)
	{
		int i = 0;
		string tmp = null;
		int charValue = 0;
		tmp = priceItem;
		priceItem = string.Empty;
		
		for (i = 0; i < tmp.Length; i++)
		{
			charValue = tmp[i];
			if (charValue == 160)
			{
				priceItem = priceItem + " ";
				continue;
			}
			priceItem = priceItem + tmp[i];
		}
		return priceItem;
	}
	
	public virtual void showHideFingerGestures(bool show)
	{
		if (fingerGestures==null)
			fingerGestures = GameObject.Find("!_FingerGestureObj");
		
		if (fingerGestures!=null) {
			fingerGestures.SetActive(show);
		}

	}
	
	public virtual void showHidePurchase(bool show)
	{
		// Requires an object named Panel-Purchase; only its y changes, and finger gestures are off
		// while it shows.
		GameObject panel =  GameObject.Find("Panel-Purchase");
		if(show)
		{
			// Show the panel
			int tmpPos = 0;
			Vector3 tmpPosition = panel.transform.localPosition;
			tmpPosition.y = tmpPos;
			panel.transform.localPosition = tmpPosition;
			showHideFingerGestures(false);
		}
		else
		{
			// Hide the panel
			int tmpPos = -5000;
			Vector3 tmpPosition = panel.transform.localPosition;
			tmpPosition.y = tmpPos;
			panel.transform.localPosition = tmpPosition;
			showHideFingerGestures(true);
		}	
	}
	
	public virtual void hints2()
	{
		GameObject go = GameObject.Find("Billing");
		if (go!=null)
			go.SendMessage("buyProduct", "com.dormeza.escapecruise.2hints");
		else
			Debug.Log("HINTS: Billing GO is not found!");
		// The panel is hidden right after the request is sent, before any purchase result arrives;
		// the count rises later in hintsPurchased.
		afterInitPurchase();
	}
		
	public virtual void hints5()
	{
		GameObject go = GameObject.Find("Billing");
		if (go!=null)
			go.SendMessage("buyProduct", "com.dormeza.escapecruise.5hints");
		else
			Debug.Log("HINTS: Billing GO is not found!");
		afterInitPurchase();
	}
		
	public virtual void afterInitPurchase()
	{
		showHidePurchase(false);
	}
	
	public virtual void updateHints( int num )
	{
		hints = num;
		string m = I2.Loc.LocalizationManager.GetTermTranslation("HINT_NOWHAVE");
		// Every "9" in the translated term is replaced by the count, so with num 3 the text "9"
		// becomes "3". hints changes here but is not saved.
		m = m.Replace("9", ""+hints);

		if (askHint!=string.Empty)
			showHintsRequester();
		else {			
            GameObject popup = GameObject.Find("PopupMessage");
			popup.SendMessage("showMessage", m);
		}
	}
	
	public virtual void addHints( int num )
	{
		hints += num;
		PlayerPrefs.SetInt("h", hints);
		PlayerPrefs.Save();
	}
	
	public virtual void hintsPurchased( string purchaseItem )
	{
		// Any other item name adds nothing but still opens the requester and sends disableAds.
		if (purchaseItem == "5hints")
			addHints(5);
		if (purchaseItem == "2hints")
			addHints(2);
		
		showHintsRequester();
		GameObject adC = GameObject.Find("AdController");
		adC.SendMessage("disableAds");
	}
	
	// from 'FB+Twitter' page button
	public virtual void fbButton()
	{
		GameObject tsfb = GameObject.Find("tsFacebook");
		tsfb.SendMessage("fbButton");
		showHidePurchase(false);
	}
	
	// from 'FB+Twitter' page button
	public virtual void twButton()
	{
		GameObject tsfb = GameObject.Find("tsFacebook");
		tsfb.SendMessage("twButton");
		showHidePurchase(false);
	}

	public virtual void rateButton()
	{
		GameObject gf = GameObject.Find("GameFunctions");
		if (gf!=null)
			gf.SendMessage("rateButtonPressed");
	}

		
	public virtual void helperClicked(string param)
	{
		// Clicks are ignored while a level is loading.
		if (Application.isLoadingLevel==false) {
			use1Hint = true;
			// Example: with lastHint "A", clicking "A" goes straight to hintsRequesterYes with
			// use1Hint false, so no hint is spent. Clicking "B" opens the requester when hints is
			// 2, and the purchase panel when hints is 0.
			if (param == lastHint)
				use1Hint = false;
			
			askHint = param;
			if (use1Hint) {
				if (hints > 0) {
					showHintsRequester();
				} else {
					showHidePurchase(true);
				}	
			} else {
				hintsRequesterYes();
			}
		}

	}
	
	public virtual void showHintsRequester()
	{
		GameObject panel =  GameObject.Find("Panel-HintsRequester");
		int tmpPos = 0;
		Vector3 tmpPosition = panel.transform.localPosition;
		tmpPosition.y = tmpPos;
		panel.transform.localPosition = tmpPosition;

		string m = I2.Loc.LocalizationManager.GetTermTranslation("HINT_USE");
		m = m.Replace("9", ""+hints);
		// With exactly one hint the singular term replaces the text, so the count substitution
		// above is dropped.
		if (hints==1)
			m = I2.Loc.LocalizationManager.GetTermTranslation("HINT1_USE");
		setLabelText("Label-HintsRequester",m);

		showHideFingerGestures(false);
	}
	
	public virtual void closeHintsRequester()
	{
		GameObject panel =  GameObject.Find("Panel-HintsRequester");
		int tmpPos = -5000;
		Vector3 tmpPosition = panel.transform.localPosition;
		tmpPosition.y = tmpPos;
		panel.transform.localPosition = tmpPosition;
		showHideFingerGestures(true);
	}
			
	public virtual void hintsRequesterYes()
	{
		GameObject go = GameObject.Find("Panel-Map");
		go.SendMessage("showHintOnMap", askHint);
		
		// Only a charged use updates lastHint and spends one hint, saving both keys; for example
		// hints goes from 2 to 1.
		if (use1Hint) {
			lastHint = askHint;
			hints--;
			PlayerPrefs.SetString("lastHint", lastHint);
			PlayerPrefs.SetInt("h", hints);
			PlayerPrefs.Save();
		}
		closeHintsRequester();
	}	
			
	public virtual void hintsRequesterNo()
	{
		closeHintsRequester();
	}	
	

	public virtual IEnumerator loading(int lev)
	{
		GameObject obj = GameObject.Find("Panel-loading");
		int tmpPos = 0;
		Vector3 tmpPosition = obj.transform.localPosition;
		tmpPosition.y = tmpPos;
		obj.transform.localPosition = tmpPosition;
		

		// The loop polls every 0.2 seconds. It ends when the loaded level differs from lev, or
		// after 3 seconds of real time, when lev becomes 9999 so that the condition fails unless
		// level 9999 is loaded.
		float mytimer = Time.realtimeSinceStartup + 3;
		while(Application.loadedLevel == lev)
		{
			yield return new WaitForSeconds(0.2f);
			if(Time.realtimeSinceStartup > mytimer)
				lev = 9999;
		}
		
		// The panel eases to y -1000 over 2 seconds, and the 2.5 second wait lets the tween finish
		// before the panel is parked at -5000.
		iTween.MoveTo(obj, iTween.Hash("y", -1000, "time", 2f, "islocal", true, "easetype", "easeoutcubic"));
		yield return new WaitForSeconds(2.5f);
		
		int tmpPosX = -5000;
		Vector3 tmpPositionX = GameObject.Find("Panel-loading").transform.localPosition;
		tmpPositionX.y = tmpPosX;
		GameObject.Find("Panel-loading").transform.localPosition = tmpPositionX;
	}
	
	public virtual void disableBanner()
	{
		canShowBanner = false;
	}
	

	public virtual void hintsClose()
	{
		showHidePurchase(false);
		closeHintsRequester();
	}
	

	/// <summary>
	/// Requires the object and a UILabel on it; Find by plain name returns the first active match.
	/// </summary>
	public virtual void setLabelText(string objectName, string myText)
	{
		UILabel label = null;
		GameObject go = null;
		go = GameObject.Find(objectName);
		label = go.GetComponent(typeof(UILabel)) as UILabel;
		label.text = myText;
		
	}

	
}
