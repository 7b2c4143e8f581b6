/*
 * Chooses and triggers full-screen ads and banners for a Unity game from a compact placement
 * config. Start settles on one config text in order: the built-in text, then a newer copy saved in
 * PlayerPrefs, then a newer copy downloaded from configFileUrl. It parses that text into, for each
 * placement, an active flag, a show-after count and a list of five-letter network codes. Game code
 * then calls showAd or one of its wrappers, which applies per-placement counters and a global
 * minimum delay, copies the placement's list into adNetwork and lets openAd try each network
 * through isAdReady. Once an ad is shown, Update waits five seconds and adDone reports the
 * placement to adExitFuncTarget by SendMessage; Update also fires the timed ads.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AdController : MonoBehaviour {

	/// <summary>
	/// Default config. Sections are separated by "||", and each has a five-letter tag and a colon.
	/// MYVER is the version compared with saved and downloaded copies, and SPLIT is one digit. Each
	/// placement section starts with one digit (0 means inactive, otherwise the show-after count)
	/// followed by comma-separated entries, each a five-letter network code plus a one-digit
	/// weight: "CHART1" is code CHART with weight 1. The leading "_" keeps the MYVER marker past
	/// index 0, which getVersion requires.
	/// </summary>
	private string configText="_||MYVER:1.0||SPLIT:0||OPGAM:0||MAINM:1CHART1,ADMBI2||BETLV:0||INGAM:0||GAMOV:0||TIMED:1ADMBI1,CHART2||";
	public float myVersion = 1.0f;
	/// <summary>
	/// Copied into the static isAmazonStore at the start of Start; when true, showAd ignores
	/// placements and network lists and calls displayAmazonAd, or displayAdMobInterstitials if
	/// amazonInterstitialReady is false.
	/// </summary>
	public bool amazonStore = false;
	[System.NonSerialized]
	public static bool isAmazonStore = false;
    public string configFileUrl="https://adconfig.example/progs/adcontroller";
	public string gameName = string.Empty;
	
	/// <summary>
	/// Master gate for all ads; Start overrides it from the "mEnable_AdC" PlayerPrefs key (1
	/// enables, 2 disables, any other value keeps this setting).
	/// </summary>
	public bool masterEnable = true;
	/// <summary>
	/// Start sets this to true whenever the "AdCDownloadStop" key exists, whatever its value, and
	/// then skips the remote fetch.
	/// </summary>
	public bool AdCDownloadStop = false;
	/// <summary>
	/// Both come from the SPLIT digit: 0 disables, 1 uses one random value stored per install, and
	/// 2 draws a fresh random value on every openAd.
	/// </summary>
	private bool splitTestEnable = false;
	private int splitTestType = 0;

	/// <summary>
	/// Seconds of real time required between ads for placements that call isDelayPassed;
	/// delayBetweenAdsTimer holds the earliest time the next such ad may show.
	/// </summary>
	private float minDelayBetweenAds = 240f;
	private float delayBetweenAdsTimer = 0f;
	
	private bool adOpenGameActive = false;
	public string[] adOpenGameAdNetwork;
	public int[] adOpenGameWeight;
	/// <summary>
	/// showAd increments the counter on each call and shows an ad only once the counter reaches the
	/// show-after count, then resets it. With show-after 2, the first call leaves the counter at 1
	/// and shows nothing; the second reaches 2 and shows.
	/// </summary>
	private int adOpenGameShowAfter = 3;
	private int adOpenGameShowCounter = 0;

	private bool adMainMenuActive = false;
	public string[] adMainMenuAdNetwork;
	public int[] adMainMenuWeight;
	private int adMainMenuShowAfter = 2;
	private int adMainMenuShowCounter = 0;
	
	private bool adBetweenLevelsActive = false;
	public string[] adBetweenLevelsAdNetwork;
	public int[] adBetweenLevelsWeight;
	private int adBetweenLevelsShowAfter = 2;
	private int adBetweenLevelsShowCounter = 0;
	
	private bool adInGameActive = false;
	public string[] adInGameAdNetwork;
	public int[] adInGameWeight;
	private int adInGameShowAfter = 1;
	private int adInGameShowCounter = 0;
	
	private bool adGameOverActive = false;
	public string[] adGameOverAdNetwork;
	public int[] adGameOverWeight;
	private int adGameOverShowAfter = 1;
	private int adGameOverShowCounter = 0;
	
	[System.NonSerialized]
	public static bool adTimedActive = false;
	public string[] adTimedAdNetwork;
	public int[] adTimedWeight;
	private int adTimedDelay = 300;
	private float timedAdTimer;
	
	/// <summary>
	/// Code of the banner currently placed ("ADMOB", "APPLB" or "RVMBA"), or empty when none;
	/// isAdReady places an ADMOB or APPLB banner only while this is empty, and only
	/// bannerAction("remove") clears it.
	/// </summary>
	private string displayingBanner = string.Empty;
	private bool bannerShowStatus = false;
	
	public string[] adNetwork;
	public int[] adWeight;

	[System.NonSerialized]
	public static bool adMobInterstitialsReady = true;
	[System.NonSerialized]
	public static bool chartBoostReady = false;
	[System.NonSerialized]
	public static bool amazonInterstitialReady = false;
	[System.NonSerialized]
	public static bool appLovinReady = false;
	/// <summary>
	/// Set to "pause" while a shown ad waits for setRevMobStatus, which keeps RVMOB from being
	/// picked; revMobTimer records when that ad was shown.
	/// </summary>
	private string revMobStatus = string.Empty;
	private float revMobTimer = 0f;
	
	public GameObject tsChartBoost;
	public GameObject tsAmazon;
	public GameObject tsAppLovin;
	public GameObject tsRevMob;
	public GameObject tsAdMob;
	
	/// <summary>
	/// The placement whose ad openAd actually displayed; showAd compares against it to decide
	/// whether to delay adDone, and adDone passes it to adExitFunc and then clears it.
	/// </summary>
	private string currentAdPlacement = string.Empty;
	public string adExitFunc = "adDoneFunction";
	public GameObject adExitFuncTarget;
	/// <summary>
	/// While true, Update calls adDone once real time passes adDoneTimerEnd; adDone does nothing
	/// unless this flag is set, so the callback runs once.
	/// </summary>
	private bool adDoneTimer = false;
	private float adDoneTimerEnd;
	
	private string showAdOnNextSceneLoad = string.Empty;
	
	
	
	
	/// <summary>
	/// Runs as a coroutine so the config download can wait across frames. The placement flags keep
	/// their inactive defaults until parsing after the download, so a showAd call made before then
	/// opens no ad unless it takes the isAmazonStore path.
	/// </summary>
	public IEnumerator  Start (){
		AdController.isAmazonStore = (amazonStore);
		
		if(AdController.isAmazonStore)
			myDebug("AdController: AMAZON ADS VALGT (Ikke Android)");
		else
			myDebug("AdController: Android Ads Valgt (Ikke Amazon)");

		
		bool textChanged = false;

		int i = 0;
		int j=0;
		string str = null;
		float versionNumFound = 0;

		// Replaces any inspector assignment with objects found by scene name; tsAppLovin is not
		// looked up and keeps its inspector value.
		tsChartBoost = GameObject.Find("tsChartBoost");
		tsRevMob = GameObject.Find("tsRevMob");
		tsAdMob = GameObject.Find("tsAdMob");
		tsAmazon = GameObject.Find("EasyAmazonAdsManager");
		
		if(gameName==string.Empty) Debug.LogError("AdController: gameName NOT set! Sjekk også de andre parametere.");
		// When gameName is "AdController", myDebug also writes to an on-screen label.
		if(gameName=="AdController") myDebug("AdController: gameName = 'AdController'");

		
		//configText FRA SCRIPT
		i = configText.IndexOf("||MYVER:");
		j = configText.IndexOf("||",i+8); 
		// In the default text the marker sits at index 1, so i+8 is 9, and the substring up to the
		// next "||" is "1.0".
		myVersion=float.Parse(configText.Substring(i+8,j-i-8), System.Globalization.CultureInfo.InvariantCulture);
		
		//configtext fra PlayerPrefs:
		if(PlayerPrefs.HasKey("configText")){ 
			// A saved copy wins only when its version is strictly higher. A lower one is
			// overwritten with the built-in text, an equal one is left as it is, and one whose
			// version reads as 0 is replaced.
			str = PlayerPrefs.GetString("configText");
			
			//sjekker version strengen og setter configText hvis PlayerPrefs versjonen er nyere
			versionNumFound=getVersion(str);

			if(versionNumFound>0){
				if(versionNumFound>myVersion){ //lagret versjon er nyere
					configText=str;
					myVersion=versionNumFound;
					myDebug("configText: lagret versjon er nyere enn default, oppdaterer configText");
				}else if(versionNumFound<myVersion){ //default versjon er nyere
					PlayerPrefs.SetString("configText",configText);
					textChanged = true;

				}
			}else{ //gammel config finnes, og den er ugyldig
				PlayerPrefs.SetString("configText",configText);
				textChanged = true;
				myDebug("configText: gammel config ugyldig");
			}
				
		}				

		//mEnable_AdC
		if(PlayerPrefs.HasKey("mEnable_AdC")){
			if(PlayerPrefs.GetInt("mEnable_AdC")==1)masterEnable=true;
			if(PlayerPrefs.GetInt("mEnable_AdC")==2)masterEnable=false;
		}
		
		//AdCDownloadStop
		if(PlayerPrefs.HasKey("AdCDownloadStop")){
			AdCDownloadStop=true;
		}
		
		
		//YIELD - www into configText
		if(masterEnable && !AdCDownloadStop){
			string wwwPath = null;
			if(AdController.isAmazonStore)
				wwwPath=configFileUrl+"/amazon/"+gameName+".txt";
			else
				wwwPath=configFileUrl+"/android/"+gameName+".txt";
	
		
			// Polls every half second until the request finishes, reports an error, or 12 seconds
			// of real time pass; after a timeout the current config stays in use.
			WWW www = new WWW(wwwPath);
			float requestTime = Time.realtimeSinceStartup;
			float webTimeout = 12f;
			while(!www.isDone && string.IsNullOrEmpty(www.error) && Time.realtimeSinceStartup - requestTime <= webTimeout){		
				yield return new WaitForSeconds(0.5f);
			}
			
			if(!string.IsNullOrEmpty(www.error)){	
				myDebug("AdController www error: " + www.error);	
			}else if(www.isDone){	
				myDebug("Server response: " + www.text);	
					
				// A response is accepted only if it contains "MYVER:" and has a higher version
				// than the one chosen so far; it is also saved, so later launches start from it
				// even if their download fails.
				if(!www.text.Contains("MYVER:")){
					//sjekker om server er oppe:
					myDebug("ERROR in loaded configText");	
				}else{
					//server er oppe og configText ser fornuftig ut:
					
					versionNumFound=getVersion(www.text);
					if(versionNumFound>myVersion){ //Server-versjon finnes og er nyere:
						configText=www.text;
						PlayerPrefs.SetString("configText",configText);
						textChanged = true;
						myDebug("New ConfigText = " + configText);	
					}						
				}

			}else{
				Debug.Log("www.isDone = false");
				}
		} // END IF masterEnable
		
		// Only the digit right after the tag is read; any non-zero digit enables split testing and
		// also becomes splitTestType. Without the tag both keep their defaults.
		i =configText.IndexOf("||SPLIT:");
		if(i>0){
			if(configText.Substring(i+8,1)=="0")
				splitTestEnable = false;
			else
				splitTestEnable = true;
				
			splitTestType = int.Parse(configText.Substring(i+8,1));			
		}
		
		//console commands:
		i =configText.IndexOf("||COMND:");
		// Optional comma-separated commands. STOPP writes the AdCDownloadStop key, so the remote
		// config is skipped from the next launch on; this run's download has already finished.
		if(i>0){
			i=i+8;
			j = configText.IndexOf("||",i);
			str = configText.Substring(i,j-i);
			string[] splitString = str.Split(","[0]);
			
			for( j=0; j<splitString.Length;j++){
				if(splitString[j]=="STOPP"){	
					PlayerPrefs.SetInt("AdCDownloadStop",1);
					textChanged = true;
				} //END STOPP
			} // END FOR
			
		}//END COMMANDS



		//OPEN GAME:
		i=configText.IndexOf("||OPGAM:");
		i += 8;
		// The first digit is the show-after count, and the text up to the next "||" is split on
		// commas. Each entry must be at least six characters long: five for the network code, then
		// a one-digit weight.
		if(configText.Substring(i,1)!="0"){
			adOpenGameActive=true;
			adOpenGameShowAfter=int.Parse(configText.Substring(i,1));
			i = i+1;
			j = configText.IndexOf("||",i); 
			str = configText.Substring(i,j-i);
            string[] splitString = str.Split(","[0]);
			
			adOpenGameAdNetwork = new string[splitString.Length];
			adOpenGameWeight = new int[splitString.Length];
			
            for( j=0; j<splitString.Length;j++){
				adOpenGameAdNetwork[j] = splitString[j].Substring(0,5);
				adOpenGameWeight[j] = int.Parse(splitString[j].Substring(5,1));
			}
		}else{
			adOpenGameActive=false;
		}
		
		//MAIN MENU:
		i=configText.IndexOf("||MAINM:");
		i += 8;
		// With the default "MAINM:1CHART1,ADMBI2", the count is 1, the codes are CHART and ADMBI,
		// and the weights are 1 and 2.
		if(configText.Substring(i,1)!="0"){
			adMainMenuActive=true;
			adMainMenuShowAfter=int.Parse(configText.Substring(i,1));
			i = i+1;
			j = configText.IndexOf("||",i); 
			str = configText.Substring(i,j-i);
            string[] splitString = str.Split(","[0]);
			
			adMainMenuAdNetwork = new string[splitString.Length];
			adMainMenuWeight = new int[splitString.Length];
			
            for( j=0; j<splitString.Length;j++){
				adMainMenuAdNetwork[j] = splitString[j].Substring(0,5);
				adMainMenuWeight[j] = int.Parse(splitString[j].Substring(5,1));
			}
		}else{
			adMainMenuActive=false;
		}
		
		//BETWEEN LEVELS:
		i=configText.IndexOf("||BETLV:");
		i += 8;
		if(configText.Substring(i,1)!="0"){
			adBetweenLevelsActive=true;
			adBetweenLevelsShowAfter=int.Parse(configText.Substring(i,1));
			i = i+1;
			j = configText.IndexOf("||",i); 
			str = configText.Substring(i,j-i);
            string[] splitString = str.Split(","[0]);
			
			adBetweenLevelsAdNetwork = new string[splitString.Length];
			adBetweenLevelsWeight = new int[splitString.Length];
            for( j=0; j<splitString.Length;j++){
				adBetweenLevelsAdNetwork[j] = splitString[j].Substring(0,5);
				adBetweenLevelsWeight[j] = int.Parse(splitString[j].Substring(5,1));
			}
		}else{
			adBetweenLevelsActive=false;
		}
		
		//IN GAME:
		i=configText.IndexOf("||INGAM:");
		i += 8;
		if(configText.Substring(i,1)!="0"){
			adInGameActive=true;
			adInGameShowAfter=int.Parse(configText.Substring(i,1));
			i = i+1;
			j = configText.IndexOf("||",i); 
			str = configText.Substring(i,j-i);
            string[] splitString = str.Split(","[0]);
			
			adInGameAdNetwork = new string[splitString.Length];
			adInGameWeight = new int[splitString.Length];
            for( j=0; j<splitString.Length;j++){
				adInGameAdNetwork[j] = splitString[j].Substring(0,5);
				adInGameWeight[j] = int.Parse(splitString[j].Substring(5,1));
			}
		}else{
			adInGameActive=false;
		}
		
		//GAME OVER:
		i=configText.IndexOf("||GAMOV:");
		i += 8;
		if(configText.Substring(i,1)!="0"){
			adGameOverActive=true;
			adGameOverShowAfter=int.Parse(configText.Substring(i,1));
			i = i+1;
			j = configText.IndexOf("||",i); 
			str = configText.Substring(i,j-i);
            string[] splitString = str.Split(","[0]);
			
			adGameOverAdNetwork = new string[splitString.Length];
			adGameOverWeight = new int[splitString.Length];
            for( j=0; j<splitString.Length;j++){
				adGameOverAdNetwork[j] = splitString[j].Substring(0,5);
				adGameOverWeight[j] = int.Parse(splitString[j].Substring(5,1));
			}
		}else{
			adGameOverActive=false;
		}
		
		//TIMED:
		i=configText.IndexOf("||TIMED:");
		i += 8;
		// Any non-zero digit activates timed ads, but only digits 2 to 9 change the delay, to that
		// many minutes: 3 gives 180 seconds, while 1 keeps the 300-second default.
		if(configText.Substring(i,1)!="0"){
			adTimedActive=true;
			str=configText.Substring(i,1);
			if(str=="2" || str=="3" || str=="4" || str=="5" || str=="6" || str=="7" || str=="8" || str=="9"){
				adTimedDelay = int.Parse(str)*60;
			}
			i = i+1;
			j = configText.IndexOf("||",i); 
			str = configText.Substring(i,j-i);
            string[] splitString = str.Split(","[0]);
			
			adTimedAdNetwork = new string[splitString.Length];
			adTimedWeight = new int[splitString.Length];
            for( j=0; j<splitString.Length;j++){
				adTimedAdNetwork[j] = splitString[j].Substring(0,5);
				adTimedWeight[j] = int.Parse(splitString[j].Substring(5,1));
			}
		}else{
			adTimedActive=false;
		}
		
		// With type 1 a value in [0,1] is drawn once and stored, and a stored 0 counts as unset
		// and is redrawn. With split testing off, 0 is written only when no value exists, so a
		// value drawn earlier is kept.
		if(splitTestEnable){
			if(splitTestType == 1){
				if(PlayerPrefs.HasKey("splitTest")){
					if(PlayerPrefs.GetFloat("splitTest")==0){
						PlayerPrefs.SetFloat("splitTest",UnityEngine.Random.value);
						textChanged = true;
					}
				}else{
					PlayerPrefs.SetFloat("splitTest",UnityEngine.Random.value);
					textChanged = true;
				}
			}
		}else{
			if(!PlayerPrefs.HasKey("splitTest")){
					PlayerPrefs.SetFloat("splitTest",0f);
					textChanged = true;
			}
		}
		
		
		

		resetTimedAdsTimer();
		
		// Writes to disk only when a PlayerPrefs value was changed above.
		if(textChanged)PlayerPrefs.Save();
		
	}
	

	/// <summary>
	/// Returns the MYVER number, or 0 when the marker is missing or at index 0; callers treat 0 as
	/// invalid. The invariant culture makes "1.0" parse the same way on devices that use a comma
	/// decimal separator.
	/// </summary>
	public virtual float getVersion(string ctext){
		float versionNum = 0;
		int i = 0;
		int j = 0;
	
		i=ctext.IndexOf("||MYVER:");
			if(i>0){
				j = ctext.IndexOf("||",i+8);
				versionNum=float.Parse(ctext.Substring(i+8,j-i-8), System.Globalization.CultureInfo.InvariantCulture); 	
			}
		return versionNum;
	}	

	public virtual void  Update (){
		
        if (adDoneTimer) {
			if(adDoneTimerEnd<Time.realtimeSinceStartup)
				adDone();
	    }
		
		// The timer is reset before showAd, so a timed ad refused by the minimum delay waits a
		// full period rather than retrying every frame.
		if(adTimedActive){
			if(Time.realtimeSinceStartup>timedAdTimer){
				resetTimedAdsTimer();
				showAd("TIMED");	
			}
		}

			
	}
	
	/// <summary>
	/// Not a pure check: a true result also starts a new minDelayBetweenAds window. Callers put it
	/// after the counter test with &amp;&amp;, so the window is used up only when the counter is
	/// due.
	/// </summary>
	public  virtual bool isDelayPassed (){
		
		bool r = false;
		
		if(Time.realtimeSinceStartup>delayBetweenAdsTimer){
			r=true;
			delayBetweenAdsTimer=Time.realtimeSinceStartup+minDelayBetweenAds;
		}else{
			Debug.Log("Min delay between Ads is not passed, no Ads shown.");
		}
		
		return r;
	}
	
	public  virtual void resetTimedAdsTimer (){
		timedAdTimer=Time.realtimeSinceStartup+adTimedDelay;

	}
	
	/// <summary>
	/// Turns ads off now and, through the "mEnable_AdC" key that Start reads, on later launches.
	/// </summary>
	public  virtual void  disableAds (){
		PlayerPrefs.SetInt("mEnable_AdC",2);
		PlayerPrefs.Save();
		masterEnable=false;
	}
	
	/// <summary>
	/// Accepts either the wrapper names or the config tags. A name that matches no branch never
	/// reaches openAd, and adDone then runs at once.
	/// </summary>
	public  virtual void showAd (string adPlacement){
		int i = 0;

		
		myDebug("showAd Network=" + adPlacement);
		
		if(masterEnable){
			
			if(isAmazonStore){
				
				//OVERSTYR ADNETWORK!!
				if(amazonInterstitialReady)
					displayAmazonAd();
				else
					displayAdMobInterstitials();
				
				adPlacement = "Amazon";
				currentAdPlacement = adPlacement;
				
			}else{
				// OpenGame and MainMenu skip isDelayPassed and so ignore the minimum delay, but
				// they still reset the timed countdown.
				if(adPlacement=="OpenGame" || adPlacement=="OPGAM" ){
					if(adOpenGameActive){
						adOpenGameShowCounter++;
						if(adOpenGameShowAfter<=adOpenGameShowCounter){
							resetTimedAdsTimer();
							adOpenGameShowCounter=0;
							adNetwork = new string[adOpenGameAdNetwork.Length];
							adWeight = new int[adOpenGameAdNetwork.Length];
							for(i=0;i<adNetwork.Length;i++){
								adNetwork[i]=adOpenGameAdNetwork[i];
								adWeight[i]=adOpenGameWeight[i];
							}
							openAd(adPlacement);	
						}
						
					}
				}//END OpenGame
		
				if(adPlacement=="MainMenu" || adPlacement=="MAINM" ){
					if(adMainMenuActive){
						adMainMenuShowCounter++;
						if(adMainMenuShowAfter<=adMainMenuShowCounter){
							resetTimedAdsTimer();
							adMainMenuShowCounter=0;
							adNetwork = new string[adMainMenuAdNetwork.Length];
							adWeight = new int[adMainMenuAdNetwork.Length];
							for(i=0;i<adNetwork.Length;i++){
								adNetwork[i]=adMainMenuAdNetwork[i];
								adWeight[i]=adMainMenuWeight[i];
							}
							openAd(adPlacement);	
						}
						
					}
				}//END MainMenu
				
				if(adPlacement=="BetweenLevels" || adPlacement=="BETLV" ){
					if(adBetweenLevelsActive){
						adBetweenLevelsShowCounter++;
						// If the delay has not passed, the counter is not reset, so the next call
						// tries again right away.
						if(adBetweenLevelsShowAfter<=adBetweenLevelsShowCounter && isDelayPassed()){
							resetTimedAdsTimer();
							adBetweenLevelsShowCounter=0;
							adNetwork = new string[adBetweenLevelsAdNetwork.Length];
							adWeight = new int[adBetweenLevelsAdNetwork.Length];
							for(i=0;i<adNetwork.Length;i++){
								adNetwork[i]=adBetweenLevelsAdNetwork[i];
								adWeight[i]=adBetweenLevelsWeight[i];
							}
							openAd(adPlacement);	
						}
						
					}
				}//END BetweenLevels			
				
				if(adPlacement=="InGame" || adPlacement=="INGAM" ){
					if(adInGameActive){
						adInGameShowCounter++;
						if(adInGameShowAfter<=adInGameShowCounter && isDelayPassed()){
							resetTimedAdsTimer();
							adInGameShowCounter=0;
							adNetwork = new string[adInGameAdNetwork.Length];
							adWeight = new int[adInGameAdNetwork.Length];
							for(i=0;i<adNetwork.Length;i++){
								adNetwork[i]=adInGameAdNetwork[i];
								adWeight[i]=adInGameWeight[i];
							}
							openAd(adPlacement);	
						}
						
					}
				}//END InGame
				
				if(adPlacement=="GameOver" || adPlacement=="GAMOV" ){
					if(adGameOverActive){
						adGameOverShowCounter++;
						if(adGameOverShowAfter<=adGameOverShowCounter && isDelayPassed()){
							resetTimedAdsTimer();
							adGameOverShowCounter=0;
							adNetwork = new string[adGameOverAdNetwork.Length];
							adWeight = new int[adGameOverAdNetwork.Length];
							for(i=0;i<adNetwork.Length;i++){
								adNetwork[i]=adGameOverAdNetwork[i];
								adWeight[i]=adGameOverWeight[i];
							}
							openAd(adPlacement);	
						}
						
					}
				}//END GameOver	
				
				if(adPlacement=="timed" || adPlacement=="Timed" || adPlacement == "TIMED" ){
					// Normalised to the exact value openAd stores, so the comparison below can
					// match and start the five-second callback delay.
					adPlacement = "TIMED";
					if(adTimedActive && isDelayPassed() ){
						resetTimedAdsTimer();
						adNetwork = new string[adTimedAdNetwork.Length];
						adWeight = new int[adTimedAdNetwork.Length];
						for(i=0;i<adNetwork.Length;i++){
							adNetwork[i]=adTimedAdNetwork[i];
							adWeight[i]=adTimedWeight[i];
						}
						openAd(adPlacement);
					}	

				}//END timed
				
			}
			
			
			// The callback waits five seconds in Update only when openAd recorded this placement;
			// otherwise adDone runs at once. The isAmazonStore path always sets currentAdPlacement
			// to "Amazon", so it always waits.
			if(adPlacement!=string.Empty && currentAdPlacement==adPlacement){
				adDoneTimer=true;
				adDoneTimerEnd=Time.realtimeSinceStartup+5f;
			}else{
				// The flag is set first because adDone returns early unless it is true.
				adDoneTimer=true;
				adDone(); //stopper den
			}
			
			
		}
		
	}
	
	/// <summary>
	/// Picks a start index from the split-test value and walks adNetwork once as a ring. Because
	/// isAdReady also displays the ad and the !ok guard stops further calls after a success, at
	/// most one network is used. With splitting off the value is 0, so the first entry is tried
	/// first.
	/// </summary>
	public virtual void openAd(string adPlacement){
		int i = 0;

		
		
		//valgt network med splitTest
		float myVal = 0;
		if(splitTestEnable){
			if(splitTestType == 1){
				myVal=PlayerPrefs.GetFloat("splitTest");
			}
			
			if(splitTestType == 2){
				myVal=UnityEngine.Random.value;
			}
		}

		
		// A value of 0.7 with two networks gives Floor(1.4) = 1, the second entry; a value of
		// exactly 1 gives 2, which the next line wraps to 0.
		i=(int)Mathf.Floor(myVal * adNetwork.Length);
		if(i>adNetwork.Length-1)i=0;
		bool ok=false;				
		for(int j=0;j<adNetwork.Length;j++){
			if(!ok && isAdReady(adNetwork[i])){
				ok=true;
			}
			i++;
			
			if(i>adNetwork.Length-1)i=0;	
		}
		
		if(ok) //setter placering bare hvis vi faktisk fikk vist en ad
			currentAdPlacement=adPlacement;
		
	}
	
	/// <summary>
	/// Also displays the matching network's ad, so true means an ad or banner was requested, not
	/// only that one is available; an unknown code returns false.
	/// </summary>
	public virtual bool isAdReady(object tNetwork){
		bool ok = false;
		
		if("CHART".Equals(tNetwork) && chartBoostReady){
			displayChartBoostAd();
			ok=true;
		}
		
		if("APPLV".Equals(tNetwork) &&  appLovinReady){
			displayAppLovinAd();
			ok=true;
		}
		
		if("RVMOB".Equals(tNetwork) &&
			revMobStatus!="disabled" &&
			revMobStatus!="pause"
		){
				displayRevMobAd();
				ok=true;
		}
		
		// If the interstitial is not ready, a cache request is sent instead and openAd moves on to
		// the next network.
		if("ADMBI".Equals(tNetwork)){
			if(adMobInterstitialsReady){	
				ok=true;
				displayAdMobInterstitials();
			}else{
				cacheAdMobInterstitials();
			}
			
		}
		
		// Banner codes succeed only while no banner is placed; otherwise the next network in the
		// ring is tried.
		if("ADMOB".Equals(tNetwork) && displayingBanner==string.Empty){ 
			displayAdMobAd();
			ok=true;
		}
			
		if("APPLB".Equals(tNetwork) && displayingBanner==string.Empty){ 
			displayApplovinAdBanner();
			ok=true;
		}	
		
		myDebug("tNetwork=" + tNetwork + ", ok="+ok);
		
		return ok;
	}
	
	public virtual void adDone(){
		 if (adDoneTimer) {
			adDoneTimer=false;
			
			// DontRequireReceiver lets a target that lacks the method ignore the message instead
			// of raising an error.
			if(adExitFuncTarget!=null && adExitFunc!=string.Empty && currentAdPlacement!=string.Empty)
				adExitFuncTarget.SendMessage(adExitFunc,currentAdPlacement,SendMessageOptions.DontRequireReceiver);
				
			currentAdPlacement=string.Empty;
	    }
	}
	
	public virtual void displayChartBoostAd(){
		myDebug("showChartBoost");
		tsChartBoost.SendMessage("showChartBoost");
	}
		
	public virtual void displayAmazonAd(){
		myDebug("AdController: showAmazonInterstitial");
		tsAmazon.SendMessage("showAmazonInterstitial");
	}
	
	public virtual void displayAppLovinAd(){
		myDebug("showAppLovin");
		tsAppLovin.SendMessage("showAppLovin");
	}
	
	public virtual void displayRevMobAd(){
		myDebug("showRevMob");
		revMobStatus="pause";
		revMobTimer=Time.realtimeSinceStartup;
		tsRevMob.SendMessage("showRevMob"); 
	}
	
	public virtual void displayRevMobAdBanner(){
		displayingBanner="RVMBA";
		bannerShowStatus=true;
		myDebug("showRevMobBanner");
		revMobStatus="pause";
		bannerAction("show");
	}
	
	public virtual void displayAdMobInterstitials(){
		myDebug("showAdMob Interstatials " + UnityEngine.Random.Range(0,1000));
		
		tsAdMob.SendMessage("showInterstitial");
			
	}
	
	public virtual void cacheAdMobInterstitials(){
		tsAdMob.SendMessage("cacheInterstitials");
	}
	
	public virtual void displayAdMobAd(){
		displayingBanner="ADMOB";
		bannerShowStatus=true;
		myDebug("showAdMobBanner");
		bannerAction("show");
	}
	
	public virtual void displayApplovinAdBanner(){
		displayingBanner="APPLB";
		bannerShowStatus=true;
		myDebug("showApplovinBanner");
		bannerAction("show");
	}	
	
	/// <summary>
	/// Logs how long the ad took to report back, then clears the status whatever arrived, which
	/// makes RVMOB eligible again; "ok" also marks a placed banner as showing.
	/// </summary>
	public virtual void setRevMobStatus(string myStatus){
		revMobStatus=myStatus;
		float delay = 0;
		delay = Time.realtimeSinceStartup-revMobTimer;
		
		myDebug("revMobStatus="+revMobStatus+" in "+delay+" s");
		
		revMobStatus=string.Empty;
			
			
		if(displayingBanner!=string.Empty && myStatus=="ok")
			bannerShowStatus=true;
			
	}

  /// <summary>
  /// Sends the action to the object for the current banner code; with no banner placed, only
  /// bannerShowStatus changes. "hide" keeps the code so "show" can restore the same banner, while
  /// "remove" clears it so a new banner can be placed.
  /// </summary>
  public virtual void bannerAction(string action){
	if(action=="hide"){
		bannerShowStatus=false;
		if(displayingBanner=="RVMBA")
			tsRevMob.SendMessage("revMobBannerAction","hide");
		if(displayingBanner=="ADMOB")	
			tsAdMob.SendMessage("adMobBannerAction","hide");
		if(displayingBanner=="APPLB")
			tsAppLovin.SendMessage("appLovinBannerAction","hide");	
	} else if (action=="show") {
		bannerShowStatus=true;
		if(displayingBanner=="RVMBA")
			tsRevMob.SendMessage("revMobBannerAction","show");
		if(displayingBanner=="ADMOB")	
			tsAdMob.SendMessage("adMobBannerAction","show");
		if(displayingBanner=="APPLB")
			tsAppLovin.SendMessage("appLovinBannerAction","show");
	} else if (action=="remove") {
		bannerShowStatus=false;
		if(displayingBanner=="RVMBA")
			tsRevMob.SendMessage("revMobBannerAction","remove");
		if(displayingBanner=="ADMOB")	
			tsAdMob.SendMessage("adMobBannerAction","remove");
		if(displayingBanner=="APPLB")
			tsAppLovin.SendMessage("appLovinBannerAction","remove");
		displayingBanner=string.Empty;
	}
}


/// <summary>
/// Saves the disabled state for the next Start without changing masterEnable on a running instance.
/// </summary>
public static void setMasterEnableFalse (){
  PlayerPrefs.SetInt("mEnable_AdC", 2);
  PlayerPrefs.Save();
}

public virtual void showAdOpenGame (){
	showAd("OpenGame");
}

public virtual void showAdMainMenu (){
	showAd("MainMenu");
}

public virtual void showAdBetweenLevels (){
	showAd("BetweenLevels");
}

public virtual void showAdInGame (){
	showAd("InGame");
}

public virtual void showAdGameOver (){
	showAd("GameOver");
}

public virtual void guiShowBanner (){
	bannerAction("show");
}

public virtual void guiHideBanner (){
	bannerAction("hide");
}

public virtual void guiRemoveBanner (){
	bannerAction("remove");
}

public virtual void setShowAdOnNextSceneLoad (string placement){
	showAdOnNextSceneLoad=placement;
}

/// <summary>
/// Clears the queued placement before calling showAd, so it fires only once.
/// </summary>
public virtual void  checkShowAdOnNextSceneLoad (){
	if(showAdOnNextSceneLoad!=string.Empty){
		string str = showAdOnNextSceneLoad;
		showAdOnNextSceneLoad=string.Empty;
		showAd(str);
		
	}
}

public virtual void guiQuitApp (){
	Application.Quit();
}	

/// <summary>
/// In addition to logging, when gameName is "AdController" it appends the text to the UILabel on
/// "LabelDebug", which must then exist.
/// </summary>
public virtual void myDebug(string txt){
	Debug.Log(txt);
	
	if(gameName=="AdController"){
		UILabel utext = null;
		GameObject _Object = null;
		_Object = GameObject.Find("LabelDebug");
		utext = (UILabel) _Object.GetComponent(typeof(UILabel));
		utext.text = utext.text + txt + "\n";
	}
	
}

/// <summary>
/// The named object must exist and carry a UILabel.
/// </summary>
public virtual void setLabelText(string objectName,string myText){
	UILabel utext = null;
    GameObject _Object = null;
    _Object = GameObject.Find(objectName);
	utext = (UILabel) _Object.GetComponent(typeof(UILabel));
	utext.text = myText;

	
}
}
