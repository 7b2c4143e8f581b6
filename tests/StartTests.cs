using Xunit;

public class StartTests
{
	// Job 1: level 0 makes the kept objects once; the first menu for a new player.
	[Fact]
	public void Level0MakesItsServicesOnceAndShowsTheFirstMenu()
	{
		Game.New();
		foreach (string name in new[] { "AdC", "tsFacebook", "GameFunctions", "Billing", "GameNews" }) Assert.True(Game.Shown(name), name);
		Assert.True(Game.Shown("MainMenu1"));
		Game.Load(2);
		Game.Load(0);
		Assert.Single(UnityEngine.Engine.Objects, g => g.name == "AdC");
		Game.NoErrors();
	}
}
