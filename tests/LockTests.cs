using UnityEngine;
using Xunit;

public class LockTests
{
	static string Keys() { return Game.Get<TextMesh>("Keypad/Screen").text; }

	static string Played(string name) { return Game.Get<Animation>(name).LastPlayed; }

	/// <summary>
	/// Two taps with a wait between, as FSKey1 takes in the tutorial test, before the gem can be
	/// dropped. Its stone is "Stone" plus the gem's name, so Place("Ruby") drops Ruby on StoneRuby.
	/// </summary>
	static void Place(string gem) { Game.Do("tap " + gem, "wait 1", "tap " + gem, "wait 1", "drop " + gem + " Stone" + gem, "wait 1"); }

	// the safe's keypad; 5959 says Right, opens the safe, uses FSPassword5959, and it stays open after a restart.
	[Fact]
	public void SafeOpensWithItsCodeAndStaysOpen()
	{
		ViewTests.Room(2);
		Game.Do("tap Safe");
		Assert.True(Game.Shown("Keypad"));
		Game.Do("press 5", "press 9");
		// Digits show as they are pressed. The fourth one replaces them with the verdict.
		Assert.Equal("59", Keys());
		Game.Do("press 5", "press 9");
		Assert.Equal("Right", Keys());
		Game.Do("wait 1");
		Assert.False(Game.Shown("Keypad"));
		Assert.False(Game.Get<Controls>("!_GUI").Coding);
		Assert.Equal("open", Played("Safe"));
		Assert.True(Game.Shown("FSKey2"));
		Assert.True(SetStaticData.CheckItemUsed("FSPassword5959"));
		Assert.Equal(1, PlayerPrefs.GetInt("Item_FSPassword5959Used"));
		// Restart and reload prove the open safe comes back from prefs, not from the scene still
		// in memory.
		Game.Restart();
		Game.Load(2);
		Assert.Equal("open", Played("Safe"));
		Game.Do("tap Safe");
		Assert.False(Game.Shown("Keypad"));
		Game.NoErrors();
	}

	// a wrong code resets the screen and leaves the safe locked; C clears; Off closes the keypad.
	[Fact]
	public void KeypadWrongCodeClearAndOff()
	{
		ViewTests.Room(2);
		Game.Do("tap Safe", "press 1", "press 2", "press 3", "press 4", "wait 1");
		// Four wrong digits and a wait empty the screen but keep the keypad up.
		Assert.Equal("", Keys());
		Assert.True(Game.Shown("Keypad"));
		Assert.Null(Played("Safe"));
		Assert.False(Game.Shown("FSKey2"));
		Game.Do("press 1", "press C", "press 7");
		Assert.Equal("7", Keys());
		Game.Do("press Off");
		Assert.False(Game.Shown("Keypad"));
		Assert.False(Game.Get<Controls>("!_GUI").Coding);
		Game.Do("tap Safe");
		Assert.True(Game.Shown("Keypad"));
		Assert.Equal("", Keys());
		// A wrong code must write no unlocked key for the safe.
		Assert.False(PlayerPrefs.HasKey("Safe100uncoded"));
		Game.NoErrors();
	}

	// each gem placed shows, is used and remembered; two leave the chest shut, the third opens it with HelicopterKey.
	[Fact]
	public void ChestOpensWithAllThreeGems()
	{
		ViewTests.Room(5);
		Place("Emerald");
		Place("Ruby");
		Assert.True(Game.Shown("GemEmerald") && Game.Shown("GemRuby"));
		Assert.True(SetStaticData.CheckItemUsed("Ruby"));
		Assert.Equal(1, PlayerPrefs.GetInt("Item_EmeraldUsed"));
		// Reloading checks that both placed gems come back from prefs and their stones stay
		// hidden.
		Game.Load(5);
		Assert.True(Game.Shown("GemEmerald") && Game.Shown("GemRuby"));
		Assert.False(Game.Shown("StoneEmerald"));
		Assert.Null(Played("Chest"));
		Game.Do("tap Chest");
		Assert.False(Game.Shown("HelicopterKey"));
		Place("Saffire");
		Assert.True(Game.Shown("GemSaffire"));
		Assert.Equal("open", Played("Chest"));
		Assert.True(Game.Shown("HelicopterKey"));
		Game.Load(5);
		Assert.Equal("open", Played("Chest"));
		Assert.True(Game.Shown("HelicopterKey"));
		Game.NoErrors();
	}
}
