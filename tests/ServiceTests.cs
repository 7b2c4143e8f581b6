using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServiceTests
{
	/// <summary>
	/// Counts every output line containing the part, so repeated ad shows can be told from a single
	/// one.
	/// </summary>
	static int Count(string part) { return Engine.Output.Count(l => l.Contains(part)); }
	static void NoTutorial() { PlayerPrefs.SetInt("Tutorial", -1); GameFunctions.tutorial = -1; }
	/// <summary>
	/// A round trip through level 2 so level 0 is entered again. The first start does not count as
	/// a return.
	/// </summary>
	static void BackToMenu() { Game.Load(2); Game.Load(0); }
	/// <summary>
	/// The 0.1 s run lets the controller handle the message and log its effect.
	/// </summary>
	static void Ad(string message) { Game.Find("AdController").SendMessage(message); Engine.Run(0.1f); }
	const string Admob = "AdMob interstitial shown", Chart = "Chartboost interstitial shown";

	// the social panel slides in; the MainMenu ad shows on a later return to level 0, not at the first start.
	[Fact]
	public void MenuAdOnReturnAndSocialPanelSlidesIn()
	{
		Game.New();
		Assert.Equal(0, Game.Find("Panel-Social").transform.localPosition.x, 2);
		// No Chartboost ad at the first start; one on the first return.
		Assert.Equal(0, Count(Chart));
		BackToMenu();
		Assert.Equal(1, Count(Chart));
		Assert.Equal(0, Game.Find("Panel-Social").transform.localPosition.x, 2);
		Game.NoErrors();
	}

	// without a server the code's config rules (no between-levels ad, a timed ad after 300 s) and no news shows.
	[Fact]
	public void WithoutServerTheCodesConfigRules()
	{
		Game.New();
		// 2 s with no server: no news object and no campaign saved.
		Engine.Run(2);
		Assert.False(Game.Find("GameNewsAd").activeSelf);
		Assert.False(PlayerPrefs.HasKey("gamenewscampaignName"));
		NoTutorial();
		Game.Load(1);
		Game.Do("tap DoorCabin", "wait 5");
		Assert.Equal(2, Application.loadedLevel);
		// The between-levels ad is asked for but none shows under the code's config.
		Assert.True(Game.Logged("showAd Network=BetweenLevels"));
		Assert.Equal(0, Count(Admob));
		// Runs on until the timed ad shows its one AdMob interstitial.
		Engine.Run(290);
		Assert.True(Game.Logged("showAd Network=TIMED"));
		Assert.Equal(1, Count(Admob));
		Game.NoErrors();
	}

	// the server's newer config is saved and used; its between-levels ad shows on the next level, then waits 240 s.
	[Fact]
	public void ServerConfigBetweenLevelsAdWithMinimumDelay()
	{
		using var s = new Game.Server(Game.ServerFolder);
		Game.New(server: s.Url);
		// The server's config (MYVER:1.1) is stored in configText.
		Assert.Contains("MYVER:1.1", PlayerPrefs.GetString("configText"));
		NoTutorial();
		// i = 0 shows an ad (count 1). i = 1 is within the minimum delay and is refused (still 1).
		// i = 2 follows 240 s more and shows (count 2).
		for (int i = 0; i < 3; i++)
		{
			if (i == 2) Engine.Run(240);
			Game.Load(1);
			Game.Do("tap DoorCabin", "wait 5");
			Assert.Equal(i == 2 ? 2 : 1, Count(Admob));
		}
		// Exactly the one refusal at i = 1.
		Assert.Equal(1, Count("Min delay between Ads is not passed"));
		Assert.False(Game.Logged("showAd Network=TIMED"));
		Game.NoErrors();
	}

	// a newer config in prefs counts its placement (shown after 2) and drives the AdMob banner; an older one is replaced.
	[Fact]
	public void PrefsConfigCountsPlacementsAndDrivesTheBanner()
	{
		const string banner = "AdMob banner IABLeaderboard at BottomCenter", removed = "AdMob banner removed";
		Game.New();
		// Version 2.0 is newer than the code's, so this prefs config is kept over it.
		PlayerPrefs.SetString("configText", "_||MYVER:2.0||SPLIT:0||OPGAM:0||MAINM:2ADMOB1||BETLV:0||INGAM:0||GAMOV:0||TIMED:0||");
		Game.Restart();
		BackToMenu();
		// The first return shows no banner, the second shows one: the placement is counted.
		Assert.Equal(0, Count(banner));
		BackToMenu();
		Assert.Equal(1, Count(banner));
		Ad("guiHideBanner");
		Assert.Equal(1, Count(removed));
		Ad("guiShowBanner");
		Assert.Equal(2, Count(banner));
		// After removal, guiShowBanner shows nothing. Hide and remove both log "removed", so the
		// count is 2.
		Ad("guiRemoveBanner");
		Ad("guiShowBanner");
		Assert.Equal(2, Count(banner));
		Assert.Equal(2, Count(removed));
		// This config shows no interstitials.
		Assert.Equal(0, Count(Admob) + Count(Chart));
		// Version 0.5 is older than the code's 1.0 and is replaced at the restart.
		PlayerPrefs.SetString("configText", "_||MYVER:0.5||SPLIT:0||OPGAM:0||MAINM:0||BETLV:0||INGAM:0||GAMOV:0||TIMED:0||");
		Game.Restart();
		Assert.Contains("MYVER:1.0", PlayerPrefs.GetString("configText"));
		Game.NoErrors();
	}

	// the networks' readiness decides: Chartboost not ready gives AdMob; none ready shows nothing and AdMob caches again.
	[Fact]
	public void ReadinessDecidesWhichNetworkShows()
	{
		Game.New();
		AdController.chartBoostReady = false;
		BackToMenu();
		Assert.Equal(0, Count(Chart));
		Assert.Equal(1, Count(Admob));
		// With AdMob not ready as well, the return shows nothing.
		Game.Load(2);
		AdController.adMobInterstitialsReady = false;
		Game.Load(0);
		Assert.Equal(1, Count(Admob));
		// The next return shows AdMob again, so it was cached again.
		BackToMenu();
		Assert.Equal(2, Count(Admob));
		Assert.Equal(0, Count(Chart));
		Game.NoErrors();
	}

	// the campaign parsed at the first start is not shown then; it shows on the next starts with the cached image and its texts; no, yes.
	[Fact]
	public void GameNewsCampaignShowsFromLaterStart()
	{
		// A private copy of the server files, so the image can be deleted without touching the
		// shared folder.
		string dir = Path.Combine(Path.GetTempPath(), "escapecruise-tests", "news" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		foreach (string f in new[] { "gamenews.txt", "gamenews.jpg" }) File.Copy(Path.Combine(Game.ServerFolder, f), Path.Combine(dir, f));
		byte[] image = File.ReadAllBytes(Path.Combine(dir, "gamenews.jpg"));
		using var s = new Game.Server(dir);
		Game.New(server: s.Url);
		Engine.Run(2);
		Assert.Equal("EscapeMansion01", PlayerPrefs.GetString("gamenewscampaignName"));
		Assert.Equal("Get it", PlayerPrefs.GetString("gamenewsY"));
		Assert.Equal("Later", PlayerPrefs.GetString("gamenewsN"));
		Assert.Equal("Escape Mansion", PlayerPrefs.GetString("gamenewsTitle"));
		Assert.StartsWith("Our new escape game", PlayerPrefs.GetString("gamenewsDescription"));
		Assert.Equal("market://details?id=com.examplegamestudio.escapemansion", PlayerPrefs.GetString("newgameurl"));
		// Three shows are stored, but the first start shows none.
		Assert.Equal(3, PlayerPrefs.GetInt("gamenewsshow"));
		Assert.False(Game.Shown("GameNewsAd"));
		// The later starts must take the image from the cache.
		File.Delete(Path.Combine(dir, "gamenews.jpg")); // the image only in the cache now
		for (int start = 2; start <= 3; start++)
		{
			Game.Restart();
			Engine.Run(2);
			Assert.True(Game.Shown("GameNewsAd"));
			Assert.Equal("Get it", Game.Text("Yes-Button/Label"));
			Assert.Equal("Later", Game.Text("No-Button/Label"));
			Assert.Equal("Escape Mansion", Game.Text("Label-Title"));
			Assert.Equal("Our new escape game is out.\nFind the way out of an old mansion!", Game.Text("Label-Description"));
			Assert.Equal(image, ((Texture2D)Game.Get<UITexture>("Texture").mainTexture).EncodeToPNG());
			// Starts 2 and 3 read 2 and 1; after Yes at start 3 it is 0.
			Assert.Equal(4 - start, PlayerPrefs.GetInt("gamenewsshow"));
			Game.Do(start == 2 ? "press No-Button" : "press Yes-Button");
			Assert.False(Game.Shown("GameNewsAd"));
			// Only Yes opens the store link.
			Assert.Equal(start == 3, Game.Logged("OpenURL: market://details?id=com.examplegamestudio.escapemansion"));
		}
		Assert.Equal(0, PlayerPrefs.GetInt("gamenewsshow"));
		Game.NoErrors();
	}

	// the Flurry session starts; the new-game button and an item used through a real drop log their events through AdC.
	[Fact]
	public void AnalyticsSessionAndEvents()
	{
		Game.New();
		Assert.True(Game.Logged("Flurry session started (FLURRY-ANDROID-KEY)"));
		Game.Do("press Button-NewGame");
		Assert.True(Game.Logged("Flurry event: NewGame"));
		NoTutorial();
		Game.Load(2);
		// Three taps pick the key up before the drop, whose use logs the event.
		Game.Do("tap FSKey1", "tap FSKey1", "tap FSKey1", "drop FSKey1 BadDrawersR");
		Assert.True(Game.Logged("Flurry event: FSKey1("));
		Game.NoErrors();
	}

	// store prices on the labels; a purchase answered unpaid adds nothing; paid ones (StoreKit, BillingTesting) add hints, the latter turns ads off.
	[Fact]
	public void BuyHints()
	{
		// A placeholder set before the start, so the prices on the labels can only come from the
		// store.
		GameFunctions.price2Hints = GameFunctions.price5Hints = "GET IT";
		Game.New();
		NoTutorial();
		PlayerPrefs.SetInt("h", 0);
		Game.Load(2);
		Assert.Equal("1.99 USD", Game.Text("Button-2Hints/Price/Label-Price"));
		Assert.Equal("4.99 USD", Game.Text("Button-5Hints/Price/Label-Price"));
		Game.Do("press Button-Hint", "press Button-2Hints");
		Assert.True(Game.Logged("purchasing product com.dormeza.escapecruise.2hints result: False"));
		Assert.Equal(0, PlayerPrefs.GetInt("h"));
		// Success called directly: 0 + 2 = 2 hints.
		Game.Get<StoreKit>("Billing").purchaseSuccess();
		Engine.Run(1);
		Assert.Equal(2, PlayerPrefs.GetInt("h"));
		Assert.Equal("You have 2 hints. Use one?", Game.Text("Label-HintsRequester"));
		Assert.False(PlayerPrefs.HasKey("mEnable_AdC"));
		// 2 + 5 = 7 hints. This path also writes mEnable_AdC = 2.
		Game.Find("Billing").AddComponent<BillingTesting>().successfullPurchase("com.dormeza.escapecruise.5hints");
		Engine.Run(1);
		Assert.Equal(7, PlayerPrefs.GetInt("h"));
		Assert.Equal("You have 7 hints. Use one?", Game.Text("Label-HintsRequester"));
		Assert.Equal(2, PlayerPrefs.GetInt("mEnable_AdC"));
		Game.Restart();
		// After the restart ads are off: the MainMenu ad is asked for, but nothing shows.
		Assert.False(Game.Get<AdController>("AdController").masterEnable);
		BackToMenu();
		Assert.True(Game.Logged("showAd Network=MainMenu"));
		Assert.Equal(0, Count(Admob) + Count(Chart));
		Game.NoErrors();
	}

	// a Facebook or Twitter post adds one hint and says so; SMS falls back to e-mail; rate; fan pages.
	[Fact]
	public void ShareForAHint()
	{
		Game.New();
		PlayerPrefs.SetInt("h", 3);
		Game.Do("press Button-Facebook", "press Button-Sms", "press Button-Rate", "press Button-Fan", "press Button-FbFan");
		// The Facebook post adds one: 3 + 1 = 4. The other buttons add none.
		Assert.Equal(4, PlayerPrefs.GetInt("h"));
		Assert.True(Game.Logged("Alert [Facebook] You have successfully posted to Facebook. [OK]"));
		Assert.True(Game.Logged("Email composer to '', subject 'Escape Cruise': New Cool Christmas Game"));
		Assert.True(Game.Logged("OpenURL: market://details?id=com.dormeza.escapecruise"));
		Assert.True(Game.Logged("Web view: http://facebook.com/examplegamestudio"));
		Game.Get<FacebookTS>("tsFacebook").facebookLoginFailedHandler(new Prime31.P31Error("Unknown Error")); // a later login fails: one retry, no second post
		Engine.Run(2);
		// The failed login retries once; the hint count stays 4.
		Assert.Equal(2, Count("Successfully logged in to Facebook"));
		Assert.Equal(4, PlayerPrefs.GetInt("h"));
		NoTutorial();
		PlayerPrefs.SetInt("h", 0);
		Game.Load(2);
		Game.Do("press Button-Hint", "press Button-PurchaseTwitter");
		Assert.Equal(1, PlayerPrefs.GetInt("h"));
		Assert.True(Game.Logged("Alert [Twitter] You have successfully posted to Twitter. [OK]"));
		Assert.Equal("You have one hint left. Use it?", Game.Text("Label-HintsRequester"));
		Game.NoErrors();
	}
}
