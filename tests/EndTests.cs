/*
 * Plays the game's ending and the new-game reset through the Game helper, checking positions,
 * loaded levels, prefs and logged store links.
 */
using UnityEngine;
using Xunit;

public class EndTests
{
	// the helicopter flies up, away and turns; progress is reset; level 31 shows the game-over screen and its buttons work.
	[Fact]
	public void HelicopterFliesToTheGameOverScreen()
	{
		Game.New();
		// "h" is set to 4 and expected to survive the ending, while the used-key flag must be
		// cleared.
		PlayerPrefs.SetInt("h", 4);
		PlayerPrefs.SetInt("Item_HelicopterKeyUsed", 1);
		Game.Load(30);
		// After 3 s the helicopter is up near y 10 but still between z 1 and 19, so it has not yet
		// flown off.
		Engine.Run(3);
		Vector3 p = Game.Find("Helicopter").transform.position;
		Assert.InRange(p.y, 9.5f, 10.01f);
		Assert.InRange(p.z, 1f, 19f);
		Engine.Run(5);
		Assert.Equal(31, Application.loadedLevel);
		Assert.True(Game.Shown("GameOverScreen"));
		Assert.False(PlayerPrefs.HasKey("Item_HelicopterKeyUsed"));
		Assert.Equal(4, PlayerPrefs.GetInt("h"));
		Game.Do("press Button-GameOverRate", "press Button-Game1", "press Button-Game2");
		Assert.True(Game.Logged("OpenURL: market://details?id=com.dormeza.escapecruise"));
		Assert.True(Game.Logged("OpenURL: market://details?id=com.dormeza.escapehouse"));
		Assert.True(Game.Logged("OpenURL: market://details?id=com.dormeza.escapeprison"));
		// Set just before the menu button, so its removal is seen to come from that press.
		PlayerPrefs.SetInt("Scene", 5);
		Game.Do("press Button-GameOverMenu");
		Assert.False(PlayerPrefs.HasKey("Scene"));
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Game.Shown("MainMenu1"));
		Game.NoErrors();
	}

	// resetPlayerPrefs (from the menu's new game) keeps exactly the keys it lists, with their values, and drops the rest.
	[Fact]
	public void ResetPlayerPrefsKeepsExactlyItsKeys()
	{
		string[] kept = { "showInstructions", "socialPostCount", "AdCDownloadStop", "mEnable_AdC", "NotifyGift", "boot", "gamenewsshow", "h" };
		string[] dropped = { "Scene", "Tutorial", "CameraPosition", "Item_FSKey1Used", "lastHint", "splitTest", "gamenewscampaignName", "newgameurl" };
		Game.New();
		// Distinct values 1 to 8 show each key kept with its own value, not merely present.
		for (int i = 0; i < kept.Length; i++) PlayerPrefs.SetInt(kept[i], i + 1);
		foreach (string k in dropped) PlayerPrefs.SetString(k, "x");
		PlayerPrefs.SetString("Lang", "German");
		GameFunctions.tutorial = -1;
		Game.Do("press Button-NewGame");
		for (int i = 0; i < kept.Length; i++) Assert.Equal(i + 1, PlayerPrefs.GetInt(kept[i]));
		foreach (string k in dropped) Assert.False(PlayerPrefs.HasKey(k), k);
		Assert.Equal("German", PlayerPrefs.GetString("Lang"));
		// It is -1 before the press and 0 after, so a new game starts the tutorial again.
		Assert.Equal(0, GameFunctions.tutorial);
		Game.NoErrors();
	}
}
