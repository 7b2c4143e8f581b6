/*
 * Posts a message to Facebook or Twitter through the Prime31 plugin, and rewards each reported
 * success with one extra hint and a saved post counter. Awake fixes the share image path. Start
 * initialises both plugins, loads the counter and writes composerPic to that path once. OnEnable
 * and OnDisable attach and detach the handlers for the plugins' static events. doFacebook and
 * doTwitter store the text in socialMessage, then either post at once or start a login whose
 * success handler finishes the post, and the completion handlers call addSocialPostCount.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;

[System.Serializable]
public class FacebookTS : MonoBehaviour
{
	public Texture2D composerPic;
	private bool canUserUseFacebookComposer;
	private string appLaunchUrl = string.Empty;
	/// <summary>
	/// Counts failed Facebook logins that reported "Unknown Error"; facebookLogin resets it to
	/// zero.
	/// </summary>
	private	int loginRetry;
	/// <summary>
	/// Set when doFacebook had to log in first, so that facebookLogin knows to post socialMessage
	/// once the session opens.
	/// </summary>
	private bool doFBFeedOnLogin;
	public bool postTwitterImage;
	public string twitterConsumerKey = string.Empty;
	public string twitterConsumerSecret = string.Empty;
	private bool canUseTweetSheet;

	/// <summary>
	/// Text of the pending post, shared between doFacebook or doTwitter and the post methods that
	/// run later from event handlers.
	/// </summary>
	private string socialMessage = string.Empty;
	private string pathToImage;

#pragma warning disable 0219 // Turn off "is assigned but its vaule is never used"
	/// <summary>
	/// Static, so all instances share one count; Start and addSocialPostCount mirror it in
	/// PlayerPrefs under "socialPostCount".
	/// </summary>
	[System.NonSerialized]
	public static int socialPostCount = 0;
#pragma warning restore 0219

	public virtual void Awake()
	{
		// Empty keys are only logged; Start still passes them to TwitterCombo.init.
		if ( twitterConsumerKey == string.Empty )
			Debug.LogError("twitterConsumerKey is NOT present=");
		if ( twitterConsumerSecret == string.Empty )
			Debug.LogError("twitterConsumerSecret is NOT present=");

		// Built in Awake so it is ready before Start writes the PNG and before twitterPostMessage
		// checks for the file.
		pathToImage = Application.persistentDataPath + "/fbicon.png";
	}

	public virtual void Start()
	{
		// Both plugins are initialised before any login or post can be requested, and the launch
		// URL is read only after FacebookCombo.init.
		FacebookCombo.init();
		TwitterCombo.init( twitterConsumerKey , twitterConsumerSecret);
		
		// cache the launch url
		appLaunchUrl = FacebookCombo.getAppLaunchUrl();

		// On first run the key is created with 0; otherwise the stored value replaces the static
		// default.
		if ( !PlayerPrefs.HasKey("socialPostCount") )
		{
			PlayerPrefs.SetInt("socialPostCount", 0);
		}
		else
		{
			socialPostCount = PlayerPrefs.GetInt("socialPostCount");
		}

		if (composerPic != null) {
			// The PNG is written only when no file exists, so a changed composerPic is not
			// exported again while an old file remains.
			if ( !System.IO.File.Exists(pathToImage) ) {
				byte[] _bytes = composerPic.EncodeToPNG();
				System.IO.FileStream _file = new System.IO.FileStream(pathToImage, System.IO.FileMode.Create);
				_file.Write(_bytes, 0, _bytes.Length);
				_file.Close();
			} else {
				Debug.Log("composerPic exists");
			}
		} else {
			Debug.LogWarning("No composerPic present for Facebook");
		}

	}


	/// <summary>
	/// Handlers are attached to static plugin events, and OnDisable removes each one, so a disabled
	/// or destroyed object is not called and re-enabling does not attach them twice.
	/// </summary>
	public virtual void OnEnable()
	{
		// Facebook actions
		FacebookManager.sessionOpenedEvent += facebookLogin;
		FacebookManager.loginFailedEvent += facebookLoginFailedHandler;
		FacebookManager.dialogCompletedWithUrlEvent += facebookDialogCompleted;
		FacebookManager.dialogFailedEvent += facebookDialogFailed;
		FacebookManager.graphRequestCompletedEvent += facebookGraphRequestCompleted;
		FacebookManager.graphRequestFailedEvent += facebookGraphRequestFailed;
		FacebookManager.facebookComposerCompletedEvent += facebookComposerCompleted;
		FacebookManager.reauthorizationSucceededEvent += facebookReauthorizationSucceeded;
		FacebookManager.reauthorizationFailedEvent += facebookReauthorizationFailed;

		// Twitter actions
		TwitterManager.loginSucceededEvent += twitterLoginSucceeded;
		TwitterManager.loginFailedEvent += twitterLoginFailed;
		TwitterManager.requestDidFinishEvent += twitterRequestDidFinishEvent;
		TwitterManager.requestDidFailEvent += twitterRequestDidFailEvent;
		TwitterManager.tweetSheetCompletedEvent += tweetSheetCompletedEvent;
	}
	
	
	public virtual void OnDisable()
	{
		// Facebook actions
		FacebookManager.sessionOpenedEvent -= facebookLogin;
		FacebookManager.loginFailedEvent -= facebookLoginFailedHandler;
		FacebookManager.dialogCompletedWithUrlEvent -= facebookDialogCompleted;
		FacebookManager.dialogFailedEvent -= facebookDialogFailed;
		FacebookManager.graphRequestCompletedEvent -= facebookGraphRequestCompleted;
		FacebookManager.graphRequestFailedEvent -= facebookGraphRequestFailed;
		FacebookManager.facebookComposerCompletedEvent -= facebookComposerCompleted;
		FacebookManager.reauthorizationSucceededEvent -= facebookReauthorizationSucceeded;
		FacebookManager.reauthorizationFailedEvent -= facebookReauthorizationFailed;

		// Twitter actions
		TwitterManager.loginSucceededEvent -= twitterLoginSucceeded;
		TwitterManager.loginFailedEvent -= twitterLoginFailed;
		TwitterManager.requestDidFinishEvent -= twitterRequestDidFinishEvent;
		TwitterManager.requestDidFailEvent -= twitterRequestDidFailEvent;
		TwitterManager.tweetSheetCompletedEvent -= tweetSheetCompletedEvent;
	}
	
	
	public virtual void completionHandler( string error, object result )
	{
		if( error != null )
			Debug.LogError( error );
		else
			Prime31.Utils.logObject( result );
	}

	/// <summary>
	/// Runs after each reported successful post. It adds one hint to the "h" key (an absent key
	/// counts as 0, so the first reward stores 1), sends the new total to the object named
	/// HintsPurchase through updateHints, bumps and saves socialPostCount, and shows an Android
	/// alert naming the network.
	/// </summary>
	public virtual void addSocialPostCount(string social)
	{
		int h = 1;
		if ( PlayerPrefs.HasKey("h") )
			h += PlayerPrefs.GetInt("h");
		PlayerPrefs.SetInt("h", h);
		PlayerPrefs.Save();
		GameObject p = GameObject.Find("HintsPurchase");
		if (p!=null)
			p.SendMessage("updateHints", h);

		socialPostCount++;
		PlayerPrefs.SetInt("socialPostCount", socialPostCount);
		PlayerPrefs.Save();

		string s = "You have successfully posted to "+social+".";
		EtceteraAndroid.showAlert( social, s ,"OK");
	}

	/// <summary>
	/// Empty body, so the event names passed by the handlers are not recorded unless a derived
	/// class overrides it.
	/// </summary>
	public virtual void trackEvent(string @event)
	{
	}


	public virtual void useFacebookComposer()
	{
	}

	public virtual void doFacebook(string msg)
	{
		Debug.Log("zzz:doFacebook");
		socialMessage = msg;
		// Three paths: the composer, a direct feed dialog when a session is already open, or a
		// login whose success handler posts later because doFBFeedOnLogin is set.
		if ( canUserUseFacebookComposer )
		{
			useFacebookComposer();
		} else {
			if ( FacebookCombo.isSessionValid() )
			{
				fbPostMessage();
			}
			else
			{
				Debug.Log("Session NOT valid !");
				doFBFeedOnLogin = true;
				doFacebookLogin();
			}
		}

		
	}

	public virtual void doFacebookLogin()
	{
		// Only a read permission is requested; the post itself goes through the feed dialog in
		// fbPostMessage.
		var permissions = new string[] { "public_profile" };
		FacebookCombo.loginWithReadPermissions( permissions );
		
	}

	public virtual void fbPostMessage()
	{
		// Needs an active object named GameFunctions with a GameFunctions component, which
		// supplies iTunesID for the picture address and gameName; socialMessage becomes the
		// description.
		Dictionary<string, string> dialogParams = new Dictionary<string, string>();
		dialogParams.Add( "link", "http://dormeza.com" );
		dialogParams.Add( "picture", "http://dormeza.com/fb/" + ((GameFunctions)GameObject.Find("GameFunctions").GetComponent(typeof(GameFunctions))).iTunesID + ".jpg"  );
		dialogParams.Add( "name", ((GameFunctions)GameObject.Find("GameFunctions").GetComponent(typeof(GameFunctions))).gameName );
		dialogParams.Add( "caption", "by DormeZa.com" );
		dialogParams.Add( "description", socialMessage );
		FacebookCombo.showDialog( "stream.publish", dialogParams );
	}

	public virtual void reAuthFB()
	{
		string[] permissions = { "publish_actions" };
		// On success, facebookReauthorizationSucceeded posts the pending message.
		FacebookCombo.reauthorizeWithPublishPermissions( permissions, FacebookSessionDefaultAudience.Friends );
	}


	public virtual void doTwitter(string msg)
	{
		socialMessage = msg;
		// When not logged in, doTwitter only opens the login dialog, and twitterLoginSucceeded
		// posts once the login succeeds.
		if ( canUseTweetSheet )
		{
			twitterPostMessage();
		} else {
			if ( !TwitterCombo.isLoggedIn() )
				TwitterCombo.showLoginDialog();
			else
				twitterPostMessage();
		}
	}

	public virtual void twitterPostMessage()
	{
		// Does nothing when canUseTweetSheet is true. The image is attached only when composerPic
		// is set, postTwitterImage is on and the PNG written by Start exists; otherwise only the
		// text is posted.
		if ( !canUseTweetSheet )
		{
			if ( composerPic != null && postTwitterImage ) {
				if ( System.IO.File.Exists(pathToImage) ) {
					TwitterCombo.postStatusUpdate( socialMessage, pathToImage );
				} else {
					TwitterCombo.postStatusUpdate( socialMessage );
				}
			} else {
				TwitterCombo.postStatusUpdate( socialMessage );
			}
		}
	}

	#region Facebook

	// Called when the session is opened successfully
	public virtual void facebookLogin()
	{
		Debug.Log( "Successfully logged in to Facebook" );
		loginRetry = 0;
		// The flag is cleared on every successful login, so a later login that did not come from
		// doFacebook posts nothing.
		if ( doFBFeedOnLogin )
			fbPostMessage();
		doFBFeedOnLogin = false;
	}


	// Called when the user login fails
	public virtual void facebookLoginFailedHandler( P31Error error )
	{
		// An event handler cannot wait, so the retry logic runs as a coroutine.
		StartCoroutine( facebookLoginFailed( error ) );
	}


	public virtual IEnumerator facebookLoginFailed( P31Error error )
	{
		Debug.Log( "Facebook login failed: " + error );

		// Only "Unknown Error" is retried, and only once. The first such failure makes loginRetry
		// 1 and retries after one second; a second makes it 2 and stops. A successful login resets
		// the count.
		if ( object.Equals( error.message, "Unknown Error" ) )
		{
			loginRetry++;
			if (loginRetry<2) 
			{
				yield return new WaitForSeconds(1f);
				doFacebookLogin();
			}
		}
	}


	// Called when the dialog closes and returns a url/result.
	public virtual void facebookDialogCompleted( string url )
	{
		Debug.Log( "facebookDialogCompleted: " + url );
		// Any completion that returns a url is counted as a post and rewards a hint.
		addSocialPostCount("Facebook");
		trackEvent("FB_PostSuccess");
	}


	// Called when the dialog failes
	public virtual void facebookDialogFailed( P31Error error )
	{
		Debug.Log( "facebookDialogFailed: " + error );
		trackEvent("FB_PostFail");
	}


	// Called when a graph request completes successfully
	public virtual void facebookGraphRequestCompleted( object succeedObject )
	{
		Debug.Log( "facebookGraphRequestCompleted did succeed: " + succeedObject );
	}


	// Called when a graph request fails
	public virtual void facebookGraphRequestFailed( P31Error error )
	{
		Debug.Log( "facebookGraphRequestFailed failed: " + error );
	}


	// Called when the composer closes and returns if it was successful or not
	public virtual void facebookComposerCompleted( bool didSucceed )
	{
		Debug.Log( "facebookComposerCompleted did succeed: " + didSucceed );
		// Only a successful composer result rewards a hint; a failure is just tracked.
		if (didSucceed) {
			addSocialPostCount("Facebook");
			trackEvent("FB_ComposerSuccess");
		} else {
			trackEvent("FB_ComposerFail");
		}
	}


	public virtual void facebookReauthorizationSucceeded()
	{
		Debug.Log( "facebookReauthorizationSucceeded" );
		// The stored socialMessage goes out right after the publish permission is granted.
		fbPostMessage();
	}


	public virtual void facebookReauthorizationFailed( P31Error error )
	{
		Debug.Log( "facebookReauthorizationFailed: " + error );
	}

	#endregion


	#region Twitter

	public virtual void twitterLoginSucceeded( string action )
	{
		Debug.Log( "Successfully logged in to Twitter: " + action );
		// Finishes the post that doTwitter deferred.
		twitterPostMessage();
	}


	public virtual void twitterLoginFailed( string error )
	{
		Debug.Log( "Twitter login failed: " + error );
	}


	public virtual void twitterRequestDidFailEvent( string error )
	{
		Debug.Log( "twitterRequestDidFailEvent: " + error );
	}


	public virtual void twitterRequestDidFinishEvent( object result )
	{
		if ( result != null )
			Debug.Log( "twitterRequestDidFinishEvent: " + result.GetType().ToString() );
		else
			Debug.Log( "twitterRequestDidFinishEvent with no data" );
		// Every finished Twitter request counts as a post, whether or not result carries data.
		addSocialPostCount("Twitter");
	}


	// Called when the tweet sheet is closed.
	public virtual void tweetSheetCompletedEvent( bool didSucceed )
	{
		Debug.Log( "tweetSheetCompletedEvent didSucceed: " + didSucceed );
		// As with the Facebook composer, only success rewards a hint.
		if (didSucceed) {
			addSocialPostCount("Twitter");
			trackEvent("TW_SheetSuccess");
		} else {
			trackEvent("TW_SheetFail");
		}
	}



	#endregion




	
	
}
