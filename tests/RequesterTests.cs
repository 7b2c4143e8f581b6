using UnityEngine;
using Xunit;

public class RequesterTests
{
	/// <summary>
	/// Both the pref and the static are set, so the room opens without the tutorial.
	/// </summary>
	static void Room(int level)
	{
		Game.New();
		PlayerPrefs.SetInt("Tutorial", -1);
		GameFunctions.tutorial = -1;
		Game.Load(level);
	}

	// a popup message shows its text and hides after 3.5 s.
	[Fact]
	public void PopupHidesAfterItsTime()
	{
		Room(3);
		Game.Do("tap Receptionist", "wait 2");
		// Shown means local y 0. Hiding moves the popup to y -5000 instead of deactivating it.
		Assert.Equal(0, Game.Find("PopupMessage").transform.localPosition.y);
		Assert.StartsWith("Reception:", Game.Text("PopupMessage/Label"));
		Game.Do("wait 1");
		Assert.Equal(-5000, Game.Find("PopupMessage").transform.localPosition.y);
		Game.NoErrors();
	}

	// the in-game menu lists main menu, map and instructions; each choice does its thing, exit does none.
	[Fact]
	public void InGameMenuChoices()
	{
		Room(2);
		Game.Do("press Button-Menu");
		Assert.True(Game.Shown("RequesterMenu"));
		Assert.Equal(new[] { "Main menu", "Map", "Instructions" }, new[] { Game.Text("MenuItems/0/Label"), Game.Text("MenuItems/1/Label"), Game.Text("MenuItems/2/Label") });
		// Only three items, so the fourth slot stays hidden and the background is 260 high.
		Assert.False(Game.Shown("MenuItems/3"));
		Assert.Equal(260, Game.Get<UISprite>("RequesterMenu/Sprite-BG").height);
		Game.Do("press MenuItems/1");
		Assert.False(Game.Shown("RequesterMenu"));
		Assert.True(Game.Shown("Map"));
		Game.Do("press Button-Menu", "press MenuItems/2");
		Assert.True(Game.Shown("Instructions/Page1"));
		// Exit closes the menu and loads nothing: the level stays 2.
		Game.Do("press Button-InstructionsClose", "press Button-Menu", "press Button-Exit");
		Assert.False(Game.Shown("RequesterMenu"));
		Assert.False(Game.Shown("Instructions"));
		Assert.Equal(2, Application.loadedLevel);
		Game.Do("press Button-Menu", "press MenuItems/0");
		Assert.Equal(0, Application.loadedLevel);
		Game.NoErrors();
	}

	// the corridor's first visit shows instructions page 3; previous, next and close; not again on the next visit.
	[Fact]
	public void InstructionsTurnPages()
	{
		Room(1);
		// Page 3 is the last, so it has no Next button.
		Assert.True(Game.Shown("Instructions/Page3"));
		Assert.False(Game.Shown("NextButton"));
		Game.Do("press PrevButton");
		Assert.True(Game.Shown("Instructions/Page2"));
		Assert.False(Game.Shown("Instructions/Page3"));
		Assert.True(Game.Shown("NextButton") && Game.Shown("PrevButton"));
		Game.Do("press PrevButton");
		Assert.True(Game.Shown("Instructions/Page1"));
		// Page 1 is the first, so it has no Prev button.
		Assert.False(Game.Shown("PrevButton"));
		Game.Do("press NextButton");
		Assert.True(Game.Shown("Instructions/Page2"));
		Game.Do("press Button-InstructionsClose");
		Assert.False(Game.Shown("Instructions"));
		// A second visit to the corridor must not show the instructions again.
		Game.Load(1);
		Assert.False(Game.Shown("Instructions"));
		Game.NoErrors();
	}

	// the info requester opens with its texts and size (ComingSoon) and closes on OK.
	[Fact]
	public void InfoRequesterOpensWithItsSize()
	{
		Game.New();
		Game.Do("press Button-ComingSoon");
		Assert.True(Game.Shown("RequesterInfoOK"));
		Assert.Equal("Coming soon", Game.Text("RequesterInfoOK/Label-Header"));
		Assert.EndsWith(" 'More Games'", Game.Text("RequesterInfoOK/Label-Info"));
		UISprite bg = Game.Get<UISprite>("RequesterInfoOK/Sprite-BG");
		Assert.Equal(700, bg.width);
		Assert.Equal(400, bg.height);
		Game.Do("press Button-OK");
		Assert.False(Game.Shown("RequesterInfoOK"));
		Game.NoErrors();
	}

	// the coming-soon requester fades to its second page; closed unsubmitted, it opens the fan requester.
	[Fact]
	public void ComingSoonTurnsItsPageThenOpensTheFanRequester()
	{
		Game.New();
		Game.Do("press Button-Soon");
		Assert.True(Game.Shown("RequesterComingSoon"));
		Assert.False(Game.Shown("Page2"));
		Game.Do("press Button-SoonNext", "wait 1");
		Assert.False(Game.Shown("Page1"));
		// The page is faded out: Page1's alpha is 0 and Page2's is 1.
		Assert.Equal(0, Game.Get<UIPanel>("Page1").alpha);
		Assert.Equal(1, Game.Get<UIPanel>("Page2").alpha);
		Assert.False(Game.Shown("RequesterFan"));
		// Closing without submitting opens the fan requester.
		Game.Do("press Button-SoonClose");
		Assert.False(Game.Shown("RequesterComingSoon"));
		Assert.True(Game.Shown("RequesterFan"));
		Game.NoErrors();
	}
}
