using I2.Loc;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// A player with progress: the tutorial done and a saved Scene. The restart lets level 0 read
	/// them and show MainMenu2.
	/// </summary>
	static void SecondMenu(int scene)
	{
		Game.New();
		PlayerPrefs.SetInt("Tutorial", -1);
		PlayerPrefs.SetInt("Scene", scene);
		Game.Restart();
	}

	// new game from the first menu: progress reset, the ship sails, level 2 after ~11 s.
	[Fact]
	public void NewGameResetsAndSailsToTheCabin()
	{
		Game.New();
		// A used-item key set before the press; its absence afterwards shows the reset.
		PlayerPrefs.SetInt("Item_FSKey1Used", 1);
		float z = Game.Find("Ship").transform.position.z;
		Game.Do("press Button-NewGame", "wait 2");
		Assert.False(PlayerPrefs.HasKey("Item_FSKey1Used"));
		Assert.False(Game.Shown("MainMenu1"));
		Assert.True(Game.Get<ParticleEmitter>("Smoke1").emit);
		// Sailing moves the ship toward smaller z.
		Assert.True(Game.Find("Ship").transform.position.z < z);
		Game.Do("wait 7");
		// Still level 0 at 9 s and level 2 by 11 s. A change to the sailing time breaks these two
		// checks.
		Assert.Equal(0, Application.loadedLevel);
		Game.Do("wait 2");
		Assert.Equal(2, Application.loadedLevel);
		Game.NoErrors();
	}

	// continue from the second menu loads the saved "Scene".
	[Fact]
	public void ContinueLoadsTheSavedLevel()
	{
		SecondMenu(3);
		Assert.True(Game.Shown("MainMenu2"));
		Assert.False(Game.Shown("MainMenu1"));
		Game.Do("press Button-Continue");
		Assert.Equal(3, Application.loadedLevel);
		Game.NoErrors();
	}

	// new game from the second menu asks Yes/No; No shows the menu again, Yes starts at level 2.
	[Fact]
	public void SecondMenuAsksBeforeANewGame()
	{
		SecondMenu(3);
		Game.Do("press Button-NewGame2");
		Assert.False(Game.Shown("MainMenu2"));
		Assert.True(Game.Shown("RequesterYesNo"));
		Assert.Equal("Warning", Game.Text("RequesterYesNo/Label-Header"));
		Assert.Equal(LocalizationManager.GetTermTranslation("MM_AREYOUSURE"), Game.Text("RequesterYesNo/Label-Info"));
		Game.Do("press Button-No");
		Assert.False(Game.Shown("RequesterYesNo"));
		Assert.True(Game.Shown("MainMenu2"));
		// No must load nothing.
		Assert.Equal(0, Application.loadedLevel);
		Game.Do("press Button-NewGame2", "press Button-Yes", "wait 10");
		// Yes deletes the saved Scene before level 2 loads.
		Assert.False(PlayerPrefs.HasKey("Scene"));
		Assert.Equal(2, Application.loadedLevel);
		Game.NoErrors();
	}

	// more games, and the fan button opens the fan requester whose buttons open the fan pages.
	[Fact]
	public void FanButtonOpensTheFanPages()
	{
		Game.New();
		Game.Do("press Button-MoreGames");
		Assert.True(Game.Logged("more apps"));
		Game.Do("press Button-Fan");
		Assert.True(Game.Shown("RequesterFan"));
		Game.Do("press Button-FbFan");
		Assert.True(Game.Logged("Web view: http://facebook.com/"));
		Assert.False(Game.Shown("RequesterFan"));
		Game.Do("press Button-Fan", "press Button-TwFan");
		Assert.True(Game.Logged("Web view: http://twitter.com/"));
		Game.Do("press Button-Fan", "press Button-FanClose");
		Assert.False(Game.Shown("RequesterFan"));
		Game.NoErrors();
	}

	// the older menu: start lights its button on finger down, the ship sails, level 2 loads.
	[Fact]
	public void OldMenuStartSailsToTheCabin()
	{
		Game.New(oldMenu: true);
		Assert.True(Game.Shown("StartGameMenu"));
		Game.Do("tap start");
		// The lit button is put 1 unit nearer in z, in front of the tapped one, and is hidden
		// again once the tap ends.
		Assert.Equal(Game.Find("start").transform.position + new Vector3(0, 0, -1), Game.Find("ActiveButton").transform.position);
		Assert.False(Game.Shown("ActiveButton"));
		Assert.False(Game.Shown("StartGameMenu"));
		Game.Do("wait 2");
		Assert.True(Game.Get<ParticleEmitter>("Smoke1").emit);
		Assert.True(Game.Find("Ship").transform.position.z < 10);
		Game.Do("wait 8");
		Assert.Equal(0, Application.loadedLevel);
		Game.Do("wait 2");
		Assert.Equal(2, Application.loadedLevel);
		Game.NoErrors();
	}

	// the older menu for a player with progress: reset asks yes/no, no goes back, continue loads the saved level, yes starts over.
	[Fact]
	public void OldMenuResetAndContinue()
	{
		Game.New(oldMenu: true);
		// Progress set before the restart, so the older menu opens on ContinueGameMenu.
		PlayerPrefs.SetInt("Item_FSKey1Used", 1);
		PlayerPrefs.SetInt("Scene", 3);
		Game.Restart();
		Assert.True(Game.Shown("ContinueGameMenu"));
		Assert.False(Game.Shown("StartGameMenu"));
		Game.Do("tap reset");
		Assert.True(Game.Shown("YesNoMenu"));
		Assert.False(Game.Shown("ContinueGameMenu"));
		Game.Do("tap no");
		Assert.Equal(Game.Find("no").transform.position + new Vector3(0, 0, -1), Game.Find("ActiveYesNoButton").transform.position);
		Assert.False(Game.Shown("YesNoMenu"));
		Assert.True(Game.Shown("ContinueGameMenu"));
		Game.Do("tap continue", "wait 1");
		Assert.Equal(3, Application.loadedLevel);
		// Back to level 0 to try reset with yes on the same saved progress.
		Game.Load(0);
		Game.Do("wait 1", "tap reset", "tap yes", "wait 12");
		Assert.Equal(2, Application.loadedLevel);
		Game.NoErrors();
	}

	// a language picked sets flag, label and "Lang", later texts come in it, level 0 restores it.
	[Fact]
	public void LanguagePickIsUsedAndRestored()
	{
		try
		{
			Game.New();
			Game.Do("press Button-Language");
			Assert.True(Game.Shown("RequesterLanguage"));
			Assert.False(Game.Shown("Button-Language"));
			Assert.Equal("Language", Game.Text("RequesterLanguage/Label-Header"));
			Game.Do("press de");
			Assert.False(Game.Shown("RequesterLanguage"));
			Assert.True(Game.Shown("Button-Language"));
			Assert.Equal("DE", Game.Get<UISprite>("Flag").spriteName);
			Assert.Equal("Deutsch", Game.Text("Label-Language"));
			Assert.Equal("de", PlayerPrefs.GetString("Lang"));
			// Both the static and the pref are set so level 2 opens without the tutorial.
			GameFunctions.tutorial = -1;
			PlayerPrefs.SetInt("Tutorial", -1);
			Game.Load(2);
			Game.Do("press Button-Menu");
			Assert.Equal("Hauptmenü", Game.Text("MenuItems/0/Label"));
			// English is set only in memory. After the restart, level 0 must bring German back
			// from "Lang".
			LocalizationManager.CurrentLanguage = "English";
			Game.Restart();
			Assert.Equal("German", LocalizationManager.CurrentLanguage);
			Assert.Equal("Deutsch", Game.Text("Label-Language"));
			Game.NoErrors();
		}
		finally { LocalizationManager.CurrentLanguage = "English"; }
	}
}
