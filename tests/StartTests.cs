using UnityEngine;
using Xunit;

public class StartTests
{
	// level 0 makes the kept objects once; the first menu for a new player.
	[Fact]
	public void Level0MakesItsServicesOnceAndShowsTheFirstMenu()
	{
		Game.New();
		foreach (string name in new[] { "AdC", "tsFacebook", "GameFunctions", "Billing", "GameNews" }) Assert.True(Game.Shown(name), name);
		Assert.True(Game.Shown("MainMenu1"));
		Game.Load(2);
		Game.Load(0);
		// Returning to level 0 must not make a second AdC.
		Assert.Single(Engine.Objects, g => g.name == "AdC");
		Game.NoErrors();
	}

	// the ship's radar spins, the splash goes after its 5 s, DontDestroy keeps AdC and tsFacebook in the rooms.
	[Fact]
	public void SmallBehaviours()
	{
		Game.New();
		float y = Game.Find("Radar").transform.eulerAngles.y;
		Assert.True(Game.Shown("Splash"));
		Engine.Run(0.1f);
		Assert.NotEqual(y, Game.Find("Radar").transform.eulerAngles.y);
		Engine.Run(2);
		// Find returns null: the splash is destroyed, not only hidden.
		Assert.Null(Game.Find("Splash"));
		Game.Load(2);
		Assert.True(Game.Shown("AdC") && Game.Shown("tsFacebook"));
	}
}
