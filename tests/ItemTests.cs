using I2.Loc;
using UnityEngine;
using Xunit;

public class ItemTests
{
	/// <summary>
	/// Both are needed: the saved key for later loads, the static for the running game.
	/// </summary>
	internal static void NoTut() { PlayerPrefs.SetInt("Tutorial", -1); GameFunctions.tutorial = -1; }
	/// <summary>
	/// The first tap shows the item at the camera and the second puts it in the bar. Each 2 s wait
	/// lets the movement finish.
	/// </summary>
	internal static void Take(string n) { Game.Do("tap " + n, "wait 2", "tap " + n, "wait 2"); }
	/// <summary>
	/// The bar entry of item n is "Drag and Drop Root/Item_" + n.
	/// </summary>
	internal static bool InBar(string n) { return Game.Get<InventoryItem>("Drag and Drop Root/Item_" + n).InBar; }
	internal static string Anim(string n) { return Game.Get<Animation>(n).LastPlayed; }
	internal static bool On(string n) { return Game.Find(n).activeSelf; }
	internal static string T(string term) { return LocalizationManager.GetTermTranslation(term); }
	static float Y(string n) { return Game.Find(n).transform.localPosition.y; }
	static Vector3 At(string n) { return Game.Find(n).transform.position; }

	// a tapped item flies to the camera, grows and turns; tapped again it goes into the bar, remembered.
	[Fact]
	public void TakenItemGoesIntoTheBar()
	{
		Game.New(); NoTut(); Game.Load(2);
		Game.Get<Controls>("!_GUI").TakeItemAudio = null; // a room without a default take sound
		TakeItem take = Game.Get<TakeItem>("FSKey1");
		// Start is sent again so the changed ScalingNumber is read.
		take.ScalingNumber = 3;
		take.SendMessage("Start");
		Transform key = Game.Find("FSKey1").transform;
		Game.Do("tap FSKey1");
		Assert.True(Vector3.Distance(key.position, At("ShowItemPosition")) < 0.05f);
		Assert.True(key.localScale.x > 1.5f);
		Game.Do("wait 1");
		Assert.True(key.eulerAngles.y > 10);
		Assert.True(key.localScale.x < 1.1f); // back to its own size
		Game.Do("tap FSKey1", "wait 2");
		Assert.False(key.gameObject.activeSelf);
		Assert.True(InBar("FSKey1"));
		Assert.Equal(1, PlayerPrefs.GetInt("FSKey1TAKEN"));
		// The default -1 tells a missing key from 0: taken but not used gives 0.
		Assert.Equal(0, PlayerPrefs.GetInt("Item_FSKey1Used", -1));
		Assert.True(SetStaticData.CheckItemInUse("FSKey1"));
		Game.Restart(); Game.Load(2);
		Assert.False(On("FSKey1"));
		Assert.True(InBar("FSKey1"));
		Assert.True(SetStaticData.CheckItemInUse("FSKey1"));
		Game.NoErrors();
	}

	// FSKey1 opens the bed drawer, not another lock; all comes back after a restart; then taps close and open it.
	[Fact]
	public void KeyOpensItsDrawerOnly()
	{
		Game.New(); Game.Load(2);
		Game.Do("tap ScaleTV");
		Take("FSKey1");
		Game.Do("drag 366", "tap ScaleBadDrawersR"); // tutorial steps 4 and 5: turn to 250 degrees, go to the drawer
		Assert.Equal(6, GameFunctions.tutorial);
		// On a wrong lock nothing plays, no LOCK key is saved, and the key stays in the bar.
		Game.Do("drop FSKey1 Safe", "drop FSKey1 ExitDoor");
		Assert.Null(Anim("Safe"));
		Assert.Null(Anim("ExitDoor"));
		Assert.False(PlayerPrefs.HasKey("Safe100LOCK") || PlayerPrefs.HasKey("ExitDoor100LOCK"));
		Assert.True(InBar("FSKey1"));
		Game.Do("drop FSKey1 BadDrawersR");
		Assert.Equal(1, PlayerPrefs.GetInt("BadDrawersR100LOCK"));
		Assert.Equal("open", Anim("BadDrawersR"));
		Assert.True(On("FSPassword5959"));
		Assert.False(InBar("FSKey1"));
		Assert.Equal(1, PlayerPrefs.GetInt("Item_FSKey1Used"));
		Assert.True(SetStaticData.CheckItemUsed("FSKey1"));
		Game.Do("wait 1");
		Assert.Equal(7, GameFunctions.tutorial);
		Take("FSPassword5959"); // steps 8 and 9 end the tutorial
		Game.Restart(); Game.Load(2);
		Assert.Equal("open", Anim("BadDrawersR"));
		Assert.False(On("FSKey1"));
		Assert.False(InBar("FSKey1"));
		Assert.True(InBar("FSPassword5959"));
		Assert.True(SetStaticData.CheckItemUsed("FSKey1"));
		Game.Do("tap BadDrawersR");
		Assert.Equal("close", Anim("BadDrawersR"));
		Game.Do("tap BadDrawersR");
		Assert.Equal("open", Anim("BadDrawersR"));
		Game.NoErrors();
	}

	// the locked exit door blinks red; FSKey2 turns it green, opens it, the camera goes out, the corridor loads with an ad.
	[Fact]
	public void ExitDoorLeadsOutWithItsKey()
	{
		Game.New(); NoTut();
		// This key is checked at level load, so it must be set before Load.
		PlayerPrefs.SetInt("Item_FSKey2Used", 0); // FSKey2 in the bar
		Game.Load(2);
		GameObject red = Game.Find("RedCardReader"), green = Game.Find("GreenCardReader");
		Game.Do("tap ExitDoor");
		string blink = "";
		// Five samples 0.1 s apart must catch the red reader both on and off.
		for (int i = 0; i < 5; i++) { Engine.Run(0.1f); blink += red.activeSelf ? "R" : "-"; }
		Assert.Contains("R", blink);
		Assert.Contains("-", blink);
		Game.Do("wait 2");
		Assert.True(red.activeSelf);
		Assert.Null(Anim("ExitDoor"));
		Game.Do("tap ScaleDoor"); // facing the door, turned away from the way out
		ExitDoor door = Game.Get<ExitDoor>("ExitDoor");
		// A faster camera lets the walk out fit in the 1.6 s wait.
		door.CameraGoOutSpeed = door.CameraRotateGoingOutSpeed = 3;
		float far = Vector3.Distance(Camera.main.transform.position, At("ExitDoorOutside"));
		Game.Do("drop FSKey2 ExitDoor", "wait 1.6");
		Assert.True(Quaternion.Angle(Camera.main.transform.rotation, Game.Find("ExitDoorOutside").transform.rotation) < 4); // it keeps turning once out
		Assert.True(green.activeSelf);
		Assert.False(red.activeSelf);
		Assert.Equal("open", Anim("ExitDoor"));
		// The camera must have come at least 1 unit closer to the outside point.
		Assert.True(Vector3.Distance(Camera.main.transform.position, At("ExitDoorOutside")) < far - 1);
		// Level 2 is still loaded at 1.6 s; the corridor, level 1, comes within the next second.
		Assert.Equal(2, Application.loadedLevel);
		Game.Do("wait 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Game.Logged("showAd Network=BetweenLevels"));
		Assert.Equal(6, PlayerPrefs.GetInt("CameraPosition"));
		Assert.Equal("Corridor", PlayerPrefs.GetString("SubScene"));
		Assert.Equal(1, PlayerPrefs.GetInt("Scene"));
		Game.NoErrors();
	}

	// the wardrobe opens and closes on taps, remembered; the elevator doors open once the fuse opens their panel.
	[Fact]
	public void FlipItemsOpenCloseAndFollowTheirOlderItem()
	{
		Game.New(); NoTut(); Game.Load(2);
		Game.Do("tap Wardrobe");
		Assert.Equal("open", Anim("Wardrobe"));
		Game.Do("tap Wardrobe");
		Assert.Equal("close", Anim("Wardrobe"));
		// The wait lets the open finish before the level is reloaded.
		Game.Do("tap Wardrobe", "wait 1");
		Game.Load(2);
		Assert.Equal("open", Anim("Wardrobe"));
		// 0 puts the Fuse in the bar, not yet used.
		PlayerPrefs.SetInt("Item_FuseUsed", 0);
		Game.Load(4);
		Game.Do("tap ElevatorDoors");
		Assert.Null(Anim("ElevatorDoors"));
		// 3.5 s covers the panel opening and then the doors.
		Game.Do("drop Fuse ElevatorPanel", "wait 3.5");
		Assert.Equal("open", Anim("ElevatorDoors"));
		Game.Do("tap ElevatorDoors");
		Assert.Equal("close", Anim("ElevatorDoors"));
		Game.NoErrors();
	}

	// hints for the next item: asked with the count, shown on the map, free again, and the purchase panel when none is left.
	[Fact]
	public void HintShowsTheNextItemOnTheMap()
	{
		Game.New(); NoTut();
		PlayerPrefs.SetInt("h", 3);
		Game.Load(2);
		Game.Do("press Button-Hint");
		// The translation holds 9 where the hint count goes; with 3 hints, 3 must appear there.
		Assert.Equal(T("HINT_USE").Replace("9", "3"), Game.Text("Label-HintsRequester"));
		Game.Do("press Button-HintYes");
		Assert.Equal(T("FLOOR") + " 1 - " + T("ROOM") + " 100", Game.Text("Label-MapInfo"));
		Assert.True(Game.Shown("HintMap/Floor1/Room100/Item_FSKey1"));
		// Saying yes costs one hint.
		Assert.Equal(2, PlayerPrefs.GetInt("h"));
		// Asking again for the same item opens the map straight away: the requester is not raised
		// and no hint is spent.
		Game.Do("press Button-HintMapExit", "press Button-Hint");
		Assert.True(Game.Shown("HintMap"));
		Assert.Equal(-5000, Y("Panel-HintsRequester"));
		Assert.Equal(2, PlayerPrefs.GetInt("h"));
		Game.Do("press Button-HintMapExit");
		Take("FSKey1");
		Game.Do("press Button-Hint", "press Button-HintYes");
		// Once FSKey1 is taken, the hint points to where it is used.
		Assert.True(Game.Shown("HintMap/Floor1/Room100/Item_FSKey1Use"));
		Assert.Equal(1, PlayerPrefs.GetInt("h"));
		Game.Do("press Button-HintMapExit", "drop FSKey1 BadDrawersR", "press Button-Hint");
		// With one hint left the requester shows HINT1_USE, with no count filled in.
		Assert.Equal(T("HINT1_USE"), Game.Text("Label-HintsRequester"));
		Game.Do("press Button-HintYes", "press Button-HintMapExit");
		// After the key is used its pin is gone from the map.
		Assert.False(Game.Shown("HintMap/Floor1/Room100/Item_FSKey1"));
		Assert.Equal(0, PlayerPrefs.GetInt("h"));
		Take("FSPassword5959");
		Game.Do("press Button-Hint");
		// With no hint left, the purchase panel comes up and gestures are switched off, so the tap
		// below plays nothing.
		Assert.Equal(0, Y("Panel-Purchase"));
		Assert.False(On("!_FingerGestureObj"));
		Game.Do("tap Wardrobe");
		Assert.Null(Anim("Wardrobe"));
		foreach (string n in Game.Get<Controls>("!_GUI").ItemNames) PlayerPrefs.SetInt("Item_" + n + "Used", 1); // all used, the last one too: no hint is left
		PlayerPrefs.SetInt("h", 3);
		Game.Load(2);
		Game.Do("press Button-Hint");
		// With every item used there is nothing to hint at, so the requester stays down even with
		// 3 hints.
		Assert.Equal(-5000, Y("Panel-HintsRequester"));
		Game.NoErrors();
	}

	// the map's buttons open and close the map at my room or spot on my floor; Button-Items shows and hides the corridor's item bar.
	[Fact]
	public void MapShowsWhereIAm()
	{
		Game.New(); NoTut();
		// Floor 2 decides which floor the map shows.
		PlayerPrefs.SetInt("Floor", 2);
		Game.Load(3);
		Game.Do("press Button-Map");
		Assert.Equal(At("MapPosition25"), At("MeInMap")); // the pub: level 3 + 22
		Assert.True(Game.Shown("Map/Floor2"));
		Assert.False(Game.Shown("Map/Floor1"));
		Game.Do("press ExitMapButton");
		Assert.False(On("Map"));
		Game.Do("press Button-Map");
		Assert.True(On("Map"));
		Game.Do("press MapButton");
		Assert.False(On("Map"));
		Game.Do("tap ScaleBar");
		Assert.False(Game.Shown("ScaleBar"));
		// In level 1 the map marker follows the saved camera position: 8 gives MapPosition8.
		PlayerPrefs.SetInt("CameraPosition", 8);
		Game.Load(1);
		Game.Do("press Button-Map");
		Assert.Equal(At("MapPosition8"), At("MeInMap"));
		Game.Do("press ExitMapButton");
		Assert.False(On("Map"));
		UIPanel bar = Game.Get<UIPanel>("Drag and Drop Root");
		Game.Do("press Button-Items");
		// Each press of Button-Items flips the bar between shown (alpha 1) and hidden (alpha 0).
		Assert.Equal(1, bar.alpha);
		Game.Do("press Button-Items");
		Assert.Equal(0, bar.alpha);
		Game.NoErrors();
	}
}
