/*
 * Holds the app's store identifiers and name for other scripts, survives scene loads, and keeps
 * the static tutorial flag and price strings. Start copies bundleIdentifier into androidID when
 * asked and loads or seeds "Tutorial". setPriceLabels writes the price strings into the purchase
 * buttons, and resetPlayerPrefs wipes saved data except for a fixed set of keys.
 */
using UnityEngine;

[System.Serializable]
public class GameFunctions : MonoBehaviour
{
	public string bundleIdentifier = string.Empty;
	public bool androidSameAsAbove = true;
	public string androidID = string.Empty;
	public string iTunesID = string.Empty;
	public string gameName = string.Empty;
	public string bitlyAndroid = string.Empty;
	public string bitlyIOS = string.Empty;
	public bool isAmasonStore;
	
	/// <summary>
	/// setPriceLabels shows these as button text; they stay "GET IT" until other code replaces
	/// them.
	/// </summary>
	[System.NonSerialized]
	public static string price2Hints = "GET IT";
	[System.NonSerialized]
	public static string price5Hints = "GET IT";
	[System.NonSerialized]
	public static int tutorial = -1;
	
	// Use this for initialization
	public virtual void Start ()
	{
		// Kept alive across scene loads so that GameObject.Find("GameFunctions") still works in
		// later scenes.
		DontDestroyOnLoad(gameObject);

		// When this is set, the Inspector value of androidID is overwritten with bundleIdentifier.
		if (androidSameAsAbove)
			androidID = bundleIdentifier;
		
		if ( PlayerPrefs.HasKey("Tutorial") )
		{
			tutorial = PlayerPrefs.GetInt("Tutorial");
		}
		else
		{
			tutorial = 0;
			PlayerPrefs.SetInt("Tutorial", tutorial);
			PlayerPrefs.Save();
		}
	}
	
	public virtual void setPriceLabels()
	{
		GameObject g = null;
		
		// Labels are found by full hierarchy path, and a missing label is skipped without error.
		g = GameObject.Find("Panel-Purchase/Button-2Hints/Price/Label-Price");
		if (g!=null)
			((UILabel)g.GetComponent(typeof(UILabel))). text = removeLineBreak(price2Hints);
		
		g = GameObject.Find("Panel-Purchase/Button-5Hints/Price/Label-Price");
		if (g!=null)
			((UILabel)g.GetComponent(typeof(UILabel))). text = removeLineBreak(price5Hints);
		
	}
	
	/// <summary>
	/// Copies the string character by character, turning each character with code 160 into an
	/// ordinary space and keeping all others, line breaks included; for example "a" + (char)160 +
	/// "b" becomes "a b".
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
	
	public virtual void rateButtonPressed()
	{
		Application.OpenURL("market://details?id=" + androidID);
	}


	public virtual void resetPlayerPrefs()
	{
		
		// Each saved value starts as -1 (or empty), meaning absent. After DeleteAll only the
		// values that were read and are not negative are written back, so a stored negative int is
		// dropped as well.
		int tmpReview = -1;
		int tmpBoot = -1;
		int tmpNews = -1;
		int tmpHints = -1;
		int messengerCount = -1;
		int tmpAdC = -1;
		int messengerBlock = -1;
		int showInstructions = -1;
		string tmpLang = string.Empty;

		if ( PlayerPrefs.HasKey("showInstructions") )
			showInstructions = PlayerPrefs.GetInt("showInstructions");
		if ( PlayerPrefs.HasKey("socialPostCount") )
			messengerCount = PlayerPrefs.GetInt("socialPostCount");
		if ( PlayerPrefs.HasKey("AdCDownloadStop") )
			messengerBlock = PlayerPrefs.GetInt("AdCDownloadStop");
		if ( PlayerPrefs.HasKey("mEnable_AdC") )
			tmpAdC = PlayerPrefs.GetInt("mEnable_AdC");
		if ( PlayerPrefs.HasKey("NotifyGift") )
			tmpReview = PlayerPrefs.GetInt("NotifyGift");
		if ( PlayerPrefs.HasKey("boot") )
			tmpBoot = PlayerPrefs.GetInt("boot");
		if ( PlayerPrefs.HasKey("gamenewsshow") )
			tmpNews = PlayerPrefs.GetInt("gamenewsshow");
		if ( PlayerPrefs.HasKey("h") )
			tmpHints = PlayerPrefs.GetInt("h");
		if ( PlayerPrefs.HasKey("Lang") )
			tmpLang = PlayerPrefs.GetString("Lang");
		
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();

		if (showInstructions>-1)
			PlayerPrefs.SetInt("showInstructions", showInstructions);
		if (messengerCount>-1)
			PlayerPrefs.SetInt("socialPostCount", messengerCount);
		if (messengerBlock>-1)
			PlayerPrefs.SetInt("AdCDownloadStop", messengerBlock);
		if (tmpAdC>-1)
			PlayerPrefs.SetInt("mEnable_AdC", tmpAdC);
		if (tmpReview>-1)
			PlayerPrefs.SetInt("NotifyGift", tmpReview);
		if (tmpBoot>-1)
			PlayerPrefs.SetInt("boot", tmpBoot);
		if (tmpNews>-1)
			PlayerPrefs.SetInt("gamenewsshow", tmpNews);
		if (tmpHints>-1)
			PlayerPrefs.SetInt("h", tmpHints);
		if (tmpLang!=string.Empty)
			PlayerPrefs.SetString("Lang", tmpLang);

		PlayerPrefs.Save();

		// Only the static field is reset; the "Tutorial" key is deleted and not written again
		// here.
		tutorial = 0;
	}
	
	
}
