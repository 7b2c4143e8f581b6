using UnityEngine;
using Xunit;

public class ViewTests
{
	// A room with the tutorial done.
	internal static void Room(int level)
	{
		Game.New();
		PlayerPrefs.SetInt("Tutorial", -1);
		GameFunctions.tutorial = -1;
		Game.Load(level);
	}

	/// <summary>
	/// Position within 0.02 and yaw within 1 degree. DeltaAngle takes the wrap, so yaw 0 passes at
	/// 359.5.
	/// </summary>
	static void Cam(float x, float y, float z, float yaw)
	{
		Transform c = Camera.main.transform;
		Assert.True(Vector3.Distance(c.position, new Vector3(x, y, z)) < 0.02f, c.position.ToString());
		Assert.True(Mathf.Abs(Mathf.DeltaAngle(c.eulerAngles.y, yaw)) < 1, c.eulerAngles.y.ToString());
	}

	static void Step(int n)
	{
		// Step 9 also ends the tutorial, setting it to -1.
		Assert.Equal("Tutorial (" + n + "/9)", Game.Text("RequesterInfoOK/Label-Header"));
		Assert.Equal(n == 9 ? -1 : n, GameFunctions.tutorial);
	}

	// light toggles seen in 2 s after a tap on button
	static int Blinks(string button, string light)
	{
		GameObject l = Game.Find(button + "/" + light);
		FingerGestures.Tap(Game.Find(button), "Main");
		int n = 0;
		bool last = l.activeSelf;
		// 20 samples at 0.1 s cover 2 s. A toggle and its return within one sample are missed.
		for (int i = 0; i < 20; i++)
		{
			Engine.Run(0.1f);
			if (l.activeSelf != last) n++;
			last = l.activeSelf;
		}
		return n;
	}

	// Scale and Move taps, the left spot's trigger back, the saved spot at load, drag, MoveDisable with the map's buttons, MainMenuButton.
	[Fact]
	public void RoomViewMovesTurnsAndLooks()
	{
		Room(1);
		Game.Do("tap DoorCabin", "wait 3");
		Assert.Equal(2, Application.loadedLevel);
		Cam(0, 1, -3, 180);
		Assert.False(Game.Shown("ScaleDoor"));
		Game.Do("tap ScaleSafe", "wait 2");
		Cam(-2, 1, 0, 270);
		Assert.True(Game.Shown("ScaleDoor"));
		Assert.False(Game.Shown("ScaleSafe"));
		Assert.Equal(2, SetStaticData.GetCameraPos());
		Game.Do("tap MoveCenter", "wait 2");
		Cam(0, 1.5f, -1, 270);
		Assert.True(Game.Shown("ScaleSafe"));
		// Each drag 100 turns the view 30 degrees: 270, 240, 210. While the map is shown, drags do
		// not turn.
		Game.Do("drag 100");
		Cam(0, 1.5f, -1, 240);
		Game.Do("press Button-Map", "drag 100");
		Cam(0, 1.5f, -1, 240);
		Game.Do("press ExitMapButton", "drag 100");
		Cam(0, 1.5f, -1, 210);
		Game.Do("press MainMenuButton");
		Assert.Equal(0, Application.loadedLevel);
		Game.NoErrors();
	}

	// steps 1 to 9 in the cabin, only the tutorial's object answers, the hand moves, the step saved.
	[Fact]
	public void TutorialStepsThroughTheCabin()
	{
		Game.New();
		Game.Load(2);
		Step(1);
		Game.Do("tap ScaleSafe");
		Cam(0, 1.5f, -1, 0);
		Game.Do("tap ScaleTV", "press Button-OK");
		Step(2);
		Game.Do("tap FSKey1", "wait 1");
		Step(3);
		Game.Do("tap FSKey1");
		Step(4);
		Assert.Equal(4, PlayerPrefs.GetInt("Tutorial"));
		Assert.True(Game.Get<InventoryItem>("Drag and Drop Root/Item_FSKey1").InBar);
		// A drag of 100 does not finish step 4; 250 does.
		Game.Do("drag 100");
		Assert.Equal(4, GameFunctions.tutorial);
		Game.Do("drag 250");
		Step(5);
		Game.Do("tap ScaleBadDrawersR", "wait 1");
		Step(6);
		Game.Do("press Button-OK");
		Assert.True(Game.Shown("Hand"));
		Game.Do("wait 1");
		Assert.Equal(new Vector3(-100, 65, 0), Game.Find("Hand").transform.localPosition);
		Game.Do("wait 2");
		Assert.False(Game.Shown("Hand"));
		Game.Do("drop FSKey1 BadDrawersR", "wait 2");
		Step(7);
		// The step comes back from prefs after a restart.
		Game.Restart();
		Game.Load(2);
		Assert.Equal(7, GameFunctions.tutorial);
		Game.Do("tap FSPassword5959", "wait 1");
		Step(8);
		Game.Do("tap FSPassword5959");
		Step(9);
		Assert.Equal(-1, PlayerPrefs.GetInt("Tutorial"));
		Assert.False(Game.Shown("Arrows"));
		Game.NoErrors();
	}

	// corridor taps and swipes by the view's angle; instructions page 3 on the first visit only.
	[Fact]
	public void CorridorSwipesByTheViewsAngle()
	{
		Room(1);
		Assert.True(Game.Shown("Page3"));
		Assert.False(Game.Shown("Page1"));
		Game.Do("swipe forward");
		Cam(0, 1.5f, -1, 0);
		Game.Do("drag 300", "swipe forward", "wait 1");
		Cam(14, 1.5f, -1, 270);
		Assert.False(Game.Shown("MoveC7"));
		Game.Do("swipe back", "wait 1");
		Cam(12, 1.5f, -1, 270);
		Assert.True(Game.Shown("MoveC7"));
		Game.Do("tap MoveC3", "wait 1");
		Cam(6, 1.5f, -1, 270);
		Assert.Equal(3, SetStaticData.GetCameraPos());
		Game.Load(1);
		Assert.False(Game.Shown("Page3"));
		Game.NoErrors();
	}

	// wheels dragged to their places snap in and turn, the message, the third floor opens at once; a wheel dragged off the box goes back;
	// the gears panel's close button frees the room.
	[Fact]
	public void GearWheelsOpenTheThirdFloor()
	{
		Room(4);
		Game.Do("drag 200 0 Wheel0");
		Assert.True(Vector3.Distance(Game.Find("Wheel0").transform.position, Game.Find("WheelPlace0").transform.position) < 0.01f);
		Assert.True(PlayerPrefs.HasKey("Wheel0"));
		Game.Do("tap ScaleGears");
		Assert.True(Game.Shown("ScaleGears"));
		Game.Do("press Button-GearsClose", "tap ScaleGears");
		Assert.False(Game.Shown("ScaleGears"));
		Transform w1 = Game.Find("Wheel1").transform;
		Game.Do("drag 0 300 Wheel1");
		// A wheel dragged off the box goes back to its start and saves no key.
		Assert.Equal(new Vector3(-1, 0.5f, 0), w1.localPosition);
		Assert.False(PlayerPrefs.HasKey("Wheel1"));
		Assert.False(Game.Get<Controls>("!_GUI").WheelDragging);
		Game.Do("drag 200 0 Wheel1", "drag 200 0 Wheel2", "wait 1.5");
		Assert.Equal(I2.Loc.LocalizationManager.GetTermTranslation("MSG_ELEVATOR"), Game.Text("PopupMessage/Label"));
		Assert.Equal(0, Game.Find("PopupMessage").transform.localPosition.y);
		Assert.Equal(1, PlayerPrefs.GetInt("ThirdFloor"));
		// The placed wheels keep turning.
		float z = w1.eulerAngles.z;
		Game.Do("wait 0.5");
		Assert.NotEqual(z, w1.eulerAngles.z);
		Game.Do("tap Floor3Button", "wait 2");
		Assert.Equal(5, Application.loadedLevel);
		Game.NoErrors();
	}

	// the third floor blinks red while shut; a floor button blinks green, closes the doors, loads that floor with its prefs.
	[Fact]
	public void ElevatorButtonsLoadTheirFloor()
	{
		Room(4);
		Game.Do("tap Fuse", "wait 1", "tap Fuse", "drop Fuse ElevatorPanel", "wait 3");
		Animation doors = Game.Get<Animation>("ElevatorDoors");
		Assert.Equal("open", doors.LastPlayed);
		Assert.True(Game.Shown("Floor3Button/RedFone"));
		Assert.True(Blinks("Floor3Button", "RedLight") >= 2);
		Game.Do("wait 2");
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal("open", doors.LastPlayed);
		Assert.True(Blinks("Floor2Button", "GreenLight") >= 3);
		Assert.Equal("close", doors.LastPlayed);
		Game.Do("wait 1");
		Assert.Equal(3, Application.loadedLevel);
		// The floor button stores the floor, sub-scene and camera spot the loaded level starts
		// with.
		Assert.Equal(2, PlayerPrefs.GetInt("Floor"));
		Assert.Equal("Pub", PlayerPrefs.GetString("SubScene"));
		Assert.Equal(3, PlayerPrefs.GetInt("CameraPosition"));
		Assert.False(Game.Shown("MovePubCenter"));
		Game.NoErrors();
	}

	// a top-right element with padding 10 sits at the screen's corner.
	[Fact]
	public void UiElementAnchorsTopRight()
	{
		Room(3);
		Vector3 p = Game.Find("Button-Menu").transform.localPosition;
		// half of the screen, less half the element (scale 1 = 10 units) and the padding
		Assert.Equal(Screen.width / 2f - 5 - 10, p.x);
		Assert.Equal(Screen.height / 2f - 5 - 10, p.y);
	}
}
