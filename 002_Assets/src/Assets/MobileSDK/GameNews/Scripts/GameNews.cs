/*
 * Fetches a promotion for another game from a server and shows it in a popup on later launches.
 * Start restores counters and texts from PlayerPrefs and runs checkShowNewGame, which starts
 * checkNewCampaignExist to download and parse a text config from serverUrl, then, while the
 * remaining show count is positive, starts getTexture and finally showCampaign to fill the NGUI
 * popup that GameNewsGUI registers. The coroutines coordinate only through the loadContentStatus
 * string, which the caller sets to "loading" and polls until a child sets another value. Parsed
 * values are stored in PlayerPrefs, so a later launch can show the popup even when the config has
 * not changed.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Collections.Generic;

[Serializable]
public class GameNews : MonoBehaviour {
	
	/// <summary>
	/// Launch counter kept under the "boot" key; it stays 0 on the very first launch because the
	/// key is missing, so showCampaign is not reached on that launch.
	/// </summary>
	private int bootups;
	/// <summary>
	/// Number of launches on which the popup may still appear; set from the config's SHOW field and
	/// lowered by one each time it is shown.
	/// </summary>
	private int gamenewsShowCount;
	[NonSerialized]
	public static string newgameurl = string.Empty;
	/// <summary>
	/// Last campaign name applied; a config with the same name is not applied again, so its show
	/// count is not reset.
	/// </summary>
	private string gamenewscampaignName = string.Empty;
	private string pathToImage;
	public string serverUrl = "http://gamenews.example/progs/gamenews/";

	public AudioSource smashAudio;
	public GameObject holyEffectPrefab;


	
	public bool TESTMode;
	
	private string yesButton = string.Empty;

	private string noButton = string.Empty;

	private string gamenewsTitle = string.Empty;

	private string gamenewsDescription = string.Empty;

	private Texture2D myTexture;
	/// <summary>
	/// Handshake between checkShowNewGame and the coroutines it starts: "loading" while waiting,
	/// then "ready", "failed" or "cancelled".
	/// </summary>
	private string loadContentStatus = string.Empty;
	
	/// <summary>
	/// Set once the sequence ends, whether or not the popup was shown.
	/// </summary>
	private bool gameNewsFinish = false;

	private GameObject NGUICamera;
	private bool guiInit;

	private bool sameIdOrCampaign;
	
	public void Start (){
		DontDestroyOnLoad(transform.gameObject);
		if (TESTMode) Debug.LogError ("GameNews: TESTMODE IS ON!!!");


		myTexture = new Texture2D(1, 1, TextureFormat.RGB24, false);
		pathToImage = Application.persistentDataPath+"/gamenews.png";

		
		// Example: a stored boot value of 3 becomes 4 on this launch; with no key bootups stays 0
		// and 0 is written.
		if (PlayerPrefs.HasKey("boot")) bootups = PlayerPrefs.GetInt("boot")+1;
		if (PlayerPrefs.HasKey("gamenewscampaignName")) gamenewscampaignName = PlayerPrefs.GetString("gamenewscampaignName");
		if (PlayerPrefs.HasKey("gamenewsshow")) gamenewsShowCount = PlayerPrefs.GetInt("gamenewsshow");


		PlayerPrefs.SetInt("boot", bootups);
		PlayerPrefs.Save();
		
		if (PlayerPrefs.HasKey("gamenewsY")) yesButton = PlayerPrefs.GetString("gamenewsY");
		if (PlayerPrefs.HasKey("gamenewsN")) noButton = PlayerPrefs.GetString("gamenewsN");
		if (PlayerPrefs.HasKey("gamenewsTitle")) gamenewsTitle = PlayerPrefs.GetString("gamenewsTitle");
		if (PlayerPrefs.HasKey("gamenewsDescription")) gamenewsDescription = PlayerPrefs.GetString("gamenewsDescription");
		if (PlayerPrefs.HasKey("newgameurl")) newgameurl = PlayerPrefs.GetString("newgameurl");
		
		StartCoroutine(checkShowNewGame());
		
	}
	
	public IEnumerator checkShowNewGame() {
		
		
		loadContentStatus = "loading";
		StartCoroutine(checkNewCampaignExist());
		// Waits at most 240 seconds of real time, polling every 0.3 s, for checkNewCampaignExist
		// to leave the loading state.
		float timeout = Time.realtimeSinceStartup;
		
		while (loadContentStatus == "loading") {
			if (timeout+240 < Time.realtimeSinceStartup) {
				loadContentStatus = "cancelled";
				Debug.Log("Load texture has been cancelled");
			} else yield return new WaitForSeconds(0.3f);
		}
		
		
		Debug.Log("gamenewsShowCount="+gamenewsShowCount);
		//check if new
		if (gamenewsShowCount > 0) {
			
			loadContentStatus = "loading";
			StartCoroutine(getTexture());
			timeout = Time.realtimeSinceStartup;
			
			while (loadContentStatus == "loading") {
				if (timeout+240 < Time.realtimeSinceStartup) {
					loadContentStatus = "cancelled";
					Debug.Log("Load texture has been cancelled");
				} else yield return new WaitForSeconds(0.3f);
			}
			
			// Needs both a loaded texture and a launch count above 0, so a failed or cancelled
			// image load ends without the popup.
			if ((loadContentStatus == "ready") && (bootups > 0)) {
				StartCoroutine(showCampaign());
			} else {
				gameNewsFinish = true;
			}
			
			
		}
			else {
				// A zero or negative count is stored back as 0.
				PlayerPrefs.SetInt("gamenewsshow", 0);
				PlayerPrefs.Save();
			}
	}

	public IEnumerator showCampaign() {
		//just wait for interface ready
		float timer = Time.realtimeSinceStartup+20;
		// GameNewsGUI.Awake sets gameNewsAd; this polls every 0.5 s for up to 20 seconds until it
		// exists.
		guiInit = (GameNewsGUI.gameNewsAd != null);
		while ((!guiInit)&&(timer > Time.realtimeSinceStartup)) {
			yield return new WaitForSeconds(0.5f);
			guiInit = (GameNewsGUI.gameNewsAd != null);
		}

		GameNewsGUI.gameNewsAd.SetActive(true);

		
		// Labels are only overwritten when the config supplied a value, so otherwise the popup
		// keeps the text it already has.
		if (yesButton != string.Empty) {
			UILabel label = (UILabel) GameObject.Find ("GameNewsAd/Buttons/Yes-Button/Label").GetComponent(typeof(UILabel));
			label.text = yesButton;
		}
		if (noButton != string.Empty)  {
			UILabel label = (UILabel) GameObject.Find ("GameNewsAd/Buttons/No-Button/Label").GetComponent(typeof(UILabel));
			label.text = noButton;
		}
		if (gamenewsTitle != string.Empty) {
			UILabel label = (UILabel) GameObject.Find ("GameNewsAd/Icon+Description/Label-Title").GetComponent(typeof(UILabel));
			label.text = gamenewsTitle;
		}
		if (gamenewsDescription != string.Empty) {
			// Turns the two-character sequence backslash-n from the config into real line breaks.
			gamenewsDescription = gamenewsDescription.Replace("\\n", "\n");
			UILabel label = (UILabel) GameObject.Find ("GameNewsAd/Icon+Description/Label-Description").GetComponent(typeof(UILabel));
			label.text = gamenewsDescription;
		}
		
		GameObject myObj = GameObject.Find("GameNewsAd/Icon+Description/Texture");
		UITexture nguiTexture = null;
		nguiTexture = myObj.GetComponent("UITexture") as UITexture;
		nguiTexture.mainTexture = myTexture;
		
		// Example: with a count of 5 the popup can appear on five launches; GameNewsGUI's Yes
		// button sets it to 0 earlier.
		gamenewsShowCount--;
		PlayerPrefs.SetInt("gamenewsshow", gamenewsShowCount);
		PlayerPrefs.Save();
		
		if (smashAudio != null) smashAudio.Play();
		
		gameNewsFinish = true;
		Debug.Log("gameNewsFinish");
	}
	
	/// <summary>
	/// Spawns holyEffectPrefab at the world origin; virtual, so a subclass can replace the effect.
	/// </summary>
	public virtual void showEffect() {
		
		Instantiate(holyEffectPrefab, Vector3.zero, Quaternion.identity);
		
	}
	
	public IEnumerator checkNewCampaignExist() {
		
		//parse server response
		string url = serverUrl+"gamenews.txt";
		if (TESTMode) url = serverUrl+"gamenewsTEST.txt";
		
		WWW www = new WWW(url);
		float wwwAdStartTime = Time.realtimeSinceStartup;
		// Gives up after 15 seconds or on the first reported error, and then marks the load
		// failed.
		float wwwAdTimeoutSec = 15;
		string configText = string.Empty;
		string tmp = string.Empty;
		int pos1 = 0;
		int pos2 = 0;
		bool wwwTimeout = false;
		while (!www.isDone) {
			if ((!string.IsNullOrEmpty(www.error)) || (Time.realtimeSinceStartup - wwwAdStartTime > wwwAdTimeoutSec)) {
				if (Time.realtimeSinceStartup - wwwAdStartTime > wwwAdTimeoutSec) wwwTimeout = true;
				break;
			}
			yield return new WaitForSeconds(0.2f);
		}
		if ((!string.IsNullOrEmpty(www.error))||(wwwTimeout)) {
			if (wwwTimeout) Debug.Log("GameNews configFile: www Timeout"); else Debug.Log("GameNews configFile error: "+www.error);
			loadContentStatus = "failed";
		} else {
			//parse response
			Debug.Log("GameNews: Server response= "+www.text);
			
			configText = www.text;
			
			// Both the CAMPAIGN: and IOSID: markers must appear; otherwise nothing is parsed.
			if ((!configText.Contains("CAMPAIGN:")) ||
			    (!configText.Contains("IOSID:"))) {
				Debug.Log ("ERROR in loaded configText");
				loadContentStatus = "failed";
				
				
			} else {
				configText = www.text;
				Debug.Log("Loaded ConfigText = "+configText);
				
				// Each field is the text between its marker and the next "||"; the offset equals
				// the marker length, e.g. "||IOSID:" is 8 characters, so "||IOSID:123||" yields
				// "123".
				pos1 = configText.IndexOf ("||IOSID:");
				pos2 = configText.IndexOf("||", pos1+8);
				string iosid = configText.Substring(pos1+8, pos2-pos1-8);
				
				pos1 = configText.IndexOf ("CAMPAIGN:");
				pos2 = configText.IndexOf("||", pos1+9);
				tmp = configText.Substring(pos1+9, pos2-pos1-9);
				// Applies the config only when it promotes a game other than this one (iTunesID
				// from GameFunctions) and names a campaign not seen before; in either case the
				// status becomes ready.
				if ((iosid != GameObject.Find("GameFunctions").GetComponent<GameFunctions>().iTunesID) && (tmp != gamenewscampaignName)) {
										
					gamenewscampaignName = tmp;
					PlayerPrefs.SetString("gamenewscampaignName", gamenewscampaignName);
					gamenewscampaignName = tmp;
					
					// Optional fields are read only when their marker is found (pos1 > 0), and
					// text values shorter than two characters leave the previous value in place.
					pos1 = configText.IndexOf ("||YES:");
					
					if (pos1 > 0) {
						pos2 = configText.IndexOf("||", pos1+6);
						tmp = configText.Substring(pos1+6, pos2-pos1-6);
						if (tmp.Length > 1) {
							yesButton = tmp;
							PlayerPrefs.SetString("gamenewsY", yesButton);
						}
					}
					
					pos1 = configText.IndexOf ("||NO:");
					if (pos1 > 0) {
						pos2 = configText.IndexOf("||", pos1+5);
						tmp = configText.Substring(pos1+5, pos2-pos1-5);
						if (tmp.Length > 1) {
							noButton = tmp;
							PlayerPrefs.SetString("gamenewsN", noButton);
						}
					}

					
					pos1 = configText.IndexOf ("||TITLE:");
					if (pos1 > 0) {
						pos2 = configText.IndexOf("||", pos1+8);
						tmp = configText.Substring(pos1+8, pos2-pos1-8);
						if (tmp.Length > 1) {
							gamenewsTitle = tmp;
							PlayerPrefs.SetString("gamenewsTitle", gamenewsTitle);
						}
					}

					
					pos1 = configText.IndexOf ("||DESCRIPTION:");
					if (pos1 > 0) {
						pos2 = configText.IndexOf("||", pos1+14);
						tmp = configText.Substring(pos1+14, pos2-pos1-14);
						if (tmp.Length > 1) {
							gamenewsDescription = tmp;
							PlayerPrefs.SetString("gamenewsDescription", gamenewsDescription);
						}
					}
					
					// A missing or empty SHOW field gives 5; e.g. "||SHOW:3||" stores 3.
					pos1 = configText.IndexOf ("||SHOW:");
					if (pos1 > 0) {
						pos2 = configText.IndexOf("||", pos1+7);
						tmp = configText.Substring(pos1+7, pos2-pos1-7);
						if (tmp.Length > 0) {
							gamenewsShowCount = System.Convert.ToInt32(tmp);
						} else gamenewsShowCount = 5;
						PlayerPrefs.SetInt("gamenewsshow", gamenewsShowCount);
					} else {
						gamenewsShowCount = 5;
						PlayerPrefs.SetInt("gamenewsshow", gamenewsShowCount);
					}
					
					// The store link opened by the Yes button; like the other text fields it is
					// kept only when longer than one character.
					pos1 = configText.IndexOf ("||AURL:");
					pos2 = configText.IndexOf("||", pos1+7);
					tmp = configText.Substring(pos1+7, pos2-pos1-7);
					if (tmp.Length > 1) {
						newgameurl = tmp;
						PlayerPrefs.SetString("newgameurl", newgameurl);
					}
					
					// One Save writes all the values set above.
					PlayerPrefs.Save();
				}  else sameIdOrCampaign = true;
				
				
				loadContentStatus = "ready";
			}
		}
		
	}
	
	public IEnumerator getTexture() {
		
		
		bool textureLoaded = false;
		//load from file if available
		FileStream fs = null;
		// A cached image is used only if its file length matches gamenewstexsize, the byte count
		// recorded when it was written; any other length falls through to a download.
		if (File.Exists(pathToImage)) {
			if (PlayerPrefs.HasKey("gamenewstexsize")) {
				fs = new FileStream(pathToImage, FileMode.Open, FileAccess.Read);
				
				if (fs.Length == PlayerPrefs.GetInt("gamenewstexsize")){
					byte[] bytes = new byte[fs.Length];
					int fileLength = (int)fs.Length;
					fs.Read (bytes, 0, fileLength);
					fs.Close();
					// set the image
					myTexture.LoadImage (bytes);
					
					loadContentStatus = "ready";
					textureLoaded = true;
					Debug.Log("GameNews texture loaded from internal");
				} else fs.Close();
			}
		}
		
		if (!textureLoaded) {
			
			string url = serverUrl+"gamenews.jpg";
			
			WWW www = new WWW(url);
			
			float wwwAdStartTime = Time.realtimeSinceStartup;
			// The download is allowed up to 300 seconds; the loop breaks on an error or on
			// timeout, and an unfinished request counts as failed.
			float wwwAdTimeoutSec = 300;
			
			while (!www.isDone) {
				if ((!string.IsNullOrEmpty(www.error)) || (Time.realtimeSinceStartup - wwwAdStartTime > wwwAdTimeoutSec)) {
					//most probably timeout
					break;
				}
				yield return new WaitForSeconds(0.2f);
			}
			
			if ((!string.IsNullOrEmpty(www.error)) || (!www.isDone)) {
				Debug.Log("GameNews Texture www error: "+www.error);
				loadContentStatus = "failed";
				
			} else {
				
				
				
				myTexture = www.texture;
				loadContentStatus = "ready";
				
				//save to file on storage
				byte[] wbytes = www.texture.EncodeToPNG();
				fs = new FileStream(pathToImage,FileMode.Create);
				fs.Write (wbytes, 0, wbytes.Length);
				fs.Close();
				
				PlayerPrefs.SetInt("gamenewstexsize", wbytes.Length);
				PlayerPrefs.Save();
				
			}
			
			
		}
	}
}
