using UnityEngine;
using Xunit;

public class ControlsTests
{
	/// <summary>
	/// Tutorial is switched off both in the saved prefs and in the live static before level 2
	/// loads.
	/// </summary>
	static void Cabin()
	{
		Game.New();
		PlayerPrefs.SetInt("Tutorial", -1);
		GameFunctions.tutorial = -1;
		Game.Load(2);
	}

	/// <summary>
	/// Null until some animation on that object has been played.
	/// </summary>
	static string Played(string name) { return Game.Get<Animation>(name).LastPlayed; }

	// a tap that Controls receives reaches OnClick1 (the wardrobe opens); its state comes back after a restart.
	[Fact]
	public void TapOpensWardrobeAndItStaysOpen()
	{
		Cabin();
		Game.Do("tap Wardrobe");
		Assert.Equal("open", Played("Wardrobe"));
		Game.Restart();
		Game.Load(2);
		Assert.Equal("open", Played("Wardrobe"));
		Game.Do("tap Wardrobe");
		Assert.Equal("close", Played("Wardrobe"));
		Game.Restart();
		Game.Load(2);
		// After closing, a restart loads the wardrobe with no animation played at all.
		Assert.Null(Played("Wardrobe"));
		Game.NoErrors();
	}

	// C clears the keypad's screen and count by Invoke, so a full code still fits after it.
	[Fact]
	public void KeypadClearResetsScreenAndCount()
	{
		Cabin();
		Game.Do("tap Safe", "press Keypad/5", "press Keypad/9", "press Keypad/5");
		Assert.Equal("595", Game.Get<TextMesh>("Keypad/Screen").text);
		Game.Do("press Keypad/C");
		Assert.Equal("", Game.Get<TextMesh>("Keypad/Screen").text);
		// Four digits after C give 5959. Had C not reset the count, these presses would not make
		// one fresh code.
		Game.Do("press Keypad/5", "press Keypad/9", "press Keypad/5", "press Keypad/9");
		Assert.Equal("Right", Game.Get<TextMesh>("Keypad/Screen").text);
		// Entering the right code on the safe sets this key to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Safe100uncoded"));
		Game.NoErrors();
	}

	// a main-view tap is ignored while a GUI press is on (a finger on an item of the bar), the next one counts.
	[Fact]
	public void MainTapIgnoredWhileGuiPressed()
	{
		Cabin();
		// Only the press is sent, with no release, so the first tap happens while a GUI press is
		// on.
		Game.Find("Drag and Drop Root/Item_FSKey1").SendMessage("OnPress", true);
		Game.Do("tap ScaleTV");
		Assert.True(Game.Shown("ScaleTV"));
		Game.Do("tap ScaleTV");
		// The second tap is taken, so the ignored state lasts only for one tap.
		Assert.False(Game.Shown("ScaleTV"));
		Game.NoErrors();
	}
}
