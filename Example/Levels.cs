// The levels, built in code as their scenes would hold them (art and sound are blank placeholders).
// 0 StartScene (the menu and gameController's prefabs), 1 the corridor, 2 the first cabin, 3 the pub,
// 4 the elevator, 5 the deck, 30 the helicopter's flight, 31 the game over screen.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Build;

/// <summary>
/// the game's levels built from code: Register ties each level number to a method, and each method
/// makes that scene's objects and fills in their components through Build; a room level runs
/// RoomStart, adds its own spots, items, locks and doors and fills r.Opens, then runs RoomEnd,
/// which builds the GUI and hands the collected spots, keypad and map to the room's controls, so
/// anything RoomEnd reads must be made before it is called
/// </summary>
public static class Levels
{
	/// <summary>
	/// when set, AdController's configFileUrl becomes this value and GameNews' serverUrl becomes it
	/// with a "/" added; when null, neither field is written
	/// </summary>
	public static string Server;  // the local server's address; null: the code's own URLs stay
	/// <summary>
	/// read only inside Register, so it has to be set before Register runs to choose which start
	/// menu level 0 builds
	/// </summary>
	public static bool OldMenu;   // level 0 is the older start menu (StartScene.cs)

	/// <summary>
	/// indexed by scene number 0 to 5; Door and the elevator buttons take their sub-scene name from
	/// it, and a door to a scene past its end (30, the helicopter) uses its own name instead
	/// </summary>
	public static readonly string[] LevelNames = { "StartScene", "Corridor", "Cabin", "Pub", "Elevator", "Deck" };

	/// <summary>
	/// eight levels: 0 to 5, then 30 and 31
	/// </summary>
	public static void Register()
	{
		// the cast gives the conditional one delegate type for its two method groups
		Engine.Level(0, "StartScene", OldMenu ? (Action)OldStartScene : StartScene);
		Engine.Level(1, "Corridor", Corridor);
		Engine.Level(2, "Cabin", Cabin);
		Engine.Level(3, "Pub", Pub);
		Engine.Level(4, "Elevator", Elevator);
		Engine.Level(5, "Deck", Deck);
		Engine.Level(30, "Helicopter", Helicopter);
		Engine.Level(31, "GameOver", GameOverScene);
	}

	/// <summary>
	/// every scene that calls this gets a "!_FingerGestureObj" object and a camera tagged
	/// MainCamera, both at the root, so the given position is a world position
	/// </summary>
	static GameObject Camera(float x, float y, float z)
	{
		Obj("!_FingerGestureObj");
		GameObject cam = Obj("Main Camera", null, "MainCamera", true, x, y, z);
		// returns the object, not the Camera, so callers can parent spots to it (RoomEnd puts
		// ShowItemPosition under it)
		Add<Camera>(cam);
		return cam;
	}

	// ------------------------------------------------------------------ level 0
	// gameController with its prefabs: AdC, tsFacebook, GameFunctions, Billing, GameNews
	static void Services()
	{
		// AdC, tsFacebook and Billing get DontDestroy; GameFunctions and GameNews do not
		GameObject adc = Obj("AdC");
		Add<FlurryInit>(adc, f => f.android_Key = "FLURRY-ANDROID-KEY");
		Add<DontDestroy>(adc);
		// AdController is a child of AdC, so it goes into the same prefab that gameController gets
		// below
		Add<AdController>("AdController", adc, a => { a.gameName = "EscapeCruise"; if (Server != null) a.configFileUrl = Server; });
		Add<tsAdMob>("tsAdMob", adc, a => { a.androiInterstitialId = "admob-interstitial"; a.androidBannerId = "admob-banner"; a.iosInterstitialId = "admob-ios-interstitial"; a.iosBannerId = "admob-ios-banner"; });
		Add<tsChartBoost>("tsChartBoost", adc, c => { c.appId_android = "chartboost-app"; c.appSignature_android = "chartboost-signature"; });
		GameObject fb = Obj("tsFacebook");
		Add<Social>(fb);
		Add<FacebookTS>(fb, f => { f.twitterConsumerKey = "twitter-key"; f.twitterConsumerSecret = "twitter-secret"; });
		Add<DontDestroy>(fb);
		GameObject functions = Obj("GameFunctions");
		Add<GameFunctions>(functions, g => { g.bundleIdentifier = "com.dormeza.escapecruise"; g.iTunesID = "700000000"; g.gameName = "Escape Cruise"; });
		GameObject billing = Obj("Billing");
		Add<StoreKit>(billing, s => { s.products = new[] { "2hints", "5hints" }; s.isProductConsumable = new[] { true, true }; s.androidPublicKey = "google-play-public-key"; });
		Add<DontDestroy>(billing);
		GameObject news = Obj("GameNews");
		// e.g. a Server value of "s" gives serverUrl "s/"; with no Server the component's own URL
		// stays
		Add<GameNews>(news, n => { if (Server != null) n.serverUrl = Server + "/"; });
		// the five objects built above are passed to Engine.Prefab here, so each must already
		// exist when gameController's fields are set
		Add<gameController>("gameController", null, g =>
		{
			g.prefab_AdC = Engine.Prefab(adc);
			g.prefab_Facebook = Engine.Prefab(fb);
			g.prefab_GameFunctions = Engine.Prefab(functions);
			g.prefab_Billing = Engine.Prefab(billing);
			g.prefab_GameNews = Engine.Prefab(news);
		});
	}

	// a requester: its panel (with the script) and the window it shows
	static GameObject Requester(GameObject ui, string name, out GameObject window)
	{
		// the panel, named "Panel-" plus the name, carries the requester's script; the window
		// under it starts inactive with a background sprite, and is handed back through window
		GameObject panel = Obj("Panel-" + name, ui);
		window = Obj(name, panel, null, false);
		Add<UISprite>("Sprite-BG", window);
		return panel;
	}

	static void Requesters(GameObject ui)
	{
		// w is reused by each of the three Requester calls below; each window is kept in its own
		// local before w moves on to the next one
		GameObject w;
		GameObject yn = Requester(ui, "RequesterYesNo", out w);
		GameObject ynWindow = w;
		// both labels are made inside the setter, so they end up as children of the yes/no window
		Add<RequesterYN>(yn, r => { r.requesterGO = ynWindow; r.headerText = Label("Label-Header", ynWindow); r.infoText = Label("Label-Info", ynWindow); });
		Button("Button-Yes", w, yn, "buttonYesPressed");
		Button("Button-No", w, yn, "buttonNoPressed");
		GameObject ok = Requester(ui, "RequesterInfoOK", out w);
		GameObject okWindow = w;
		Add<RequesterInfoOK>(ok, r => { r.requesterGO = okWindow; r.headerText = Label("Label-Header", okWindow); r.infoText = Label("Label-Info", okWindow); });
		Button("Button-OK", w, ok, "buttonOKPressed");
		GameObject menu = Requester(ui, "RequesterMenu", out w);
		GameObject menuWindow = w;
		Add<RequesterMenu>(menu, r => { r.requesterGO = menuWindow; r.headerText = Label("Label-Header", menuWindow); });
		GameObject items = Obj("MenuItems", w);
		// six buttons named "0" to "5"; button i sends "menu<i>Pressed" to the menu panel, e.g.
		// button "2" sends "menu2Pressed", and each gets a child label because Button returns the
		// button object
		for (int i = 0; i < 6; i++)
			Label("Label", Button("" + i, items, menu, "menu" + i + "Pressed"));
		Button("Button-Exit", w, menu, "exitButtonPressed");
	}

	static void StartScene()
	{
		// start menu camera at (0, 2, -10), looking toward the ship placed at z 10
		Camera(0, 2, -10);
		Services();
		GameObject ui = Obj("UI Root");
		GameObject ship = Obj("Ship", null, null, true, 0, 0, 10);
		Add<Rotate>("Radar", ship, r => r.YRotating = true);
		Add<SM_destroyThisTimed>("Splash", ui);
		// creates "Panel-RequesterYesNo", which MainMenu's requesterYN looks up by that name
		// below, so this call has to come before the MainMenu setter
		Requesters(ui);
		GameObject menu1 = Obj("MainMenu1", ui, null, false), menu2 = Obj("MainMenu2", ui, null, false);
		GameObject mm = Obj("MainMenu");
		Add<MainMenu>(mm, m =>
		{
			// menu1 and menu2 start inactive; which of them shows is up to MainMenu
			m.Ship = ship.transform; m.mainMenu = menu1; m.mainMenu2 = menu2; m.requesterYN = Engine.FindAny("Panel-RequesterYesNo");
			m.loading = Obj("Loading", ui, null, false); m.shipHorn = Sound("ShipHorn", ship);
			m.smoke1 = Add<ParticleEmitter>("Smoke1", ship); m.smoke2 = Add<ParticleEmitter>("Smoke2", ship);
		});
		GameObject newGame = Button("Button-NewGame", menu1, null, "registerEvent");  // the event first: startNewGame hides the button
		Add<FlurryEvent>(newGame, f => f.eventName = "NewGame");
		Add<UIButtonMessage>(newGame, b => { b.target = mm; b.functionName = "startNewGame"; });
		Button("Button-Continue", menu2, mm, "continueButton");
		Button("Button-NewGame2", menu2, mm, "newGameButton");
		Button("Button-MoreGames", ui, mm, "moreGames");
		Button("Button-Fan", ui, mm, "fanButtonPressed");
		// this button's UIButtonMessage has no target
		GameObject soon = Button("Button-ComingSoon", ui, null, "Cliked");
		Add<ComingSoon>(soon);

		GameObject w;
		GameObject lang = Requester(ui, "RequesterLanguage", out w);
		// the language button sits under ui, not under the window, so it stays reachable while the
		// window is hidden
		GameObject langWindow = w, langButton = Obj("Button-Language", ui);
		Add<UIButtonMessage>(langButton, b => { b.target = lang; b.functionName = "languageButton"; });
		Add<RequesterLanguage>(lang, r =>
		{
			r.requesterGO = langWindow; r.headerText = Label("Label-Header", langWindow); r.languageButtonGO = langButton;
			// the flag starts as sprite "EN" with the label "English"
			r.languageButtonFlag = Add<UISprite>("Flag", langButton, s => s.spriteName = "EN"); r.languageButtonLabel = Label("Label-Language", langButton, "English");
		});
		// eight buttons, each named by its code and sending a message of that same name to the
		// language requester, e.g. button "fr" sends "fr"
		foreach (string l in new[] { "en", "de", "fr", "es", "it", "no", "se", "dk" }) Button(l, w, lang, l);

		GameObject fan = Requester(ui, "RequesterFan", out w);
		GameObject fanWindow = w;
		Add<RequesterFan>(fan, r => r.requesterGO = fanWindow);
		Button("Button-FbFan", w, fan, "fbFan");
		Button("Button-TwFan", w, fan, "twFan");
		Button("Button-FanClose", w, fan, "closeRequester");

		GameObject cs = Requester(ui, "RequesterComingSoon", out w);
		// two pages, each with its own UIPanel; the first page's button sends buttonOKPressed and
		// the second page's closes the requester
		GameObject csWindow = w, page1 = Obj("Page1", w), page2 = Obj("Page2", w);
		Add<UIPanel>(page1); Add<UIPanel>(page2);
		Add<RequesterComingSoon>(cs, r => { r.requesterGO = csWindow; r.page1 = page1; r.page2 = page2; });
		Button("Button-SoonNext", page1, cs, "buttonOKPressed");
		Button("Button-SoonClose", page2, cs, "closeRequester");
		Button("Button-Soon", ui, cs, "open");

		// the social panel starts at local x -140, and its four buttons all target the panel
		// itself
		GameObject social = Obj("Panel-Social", ui, null, true, -140);
		GameObject widget = Obj("SocialWidget", social, null, false);
		Add<SocialPanel>(social, s => s.socialWidget = widget);
		Button("Button-Facebook", social, social, "fbButton");
		Button("Button-Twitter", social, social, "twButton");
		Button("Button-Sms", social, social, "smsButton");
		Button("Button-Rate", social, social, "rateButton");

		GameObject newsPanel = Obj("Panel-GameNews", ui);
		// the news ad starts inactive and holds the yes/no buttons and the title, description and
		// texture that GameNewsGUI gets through gameNewsGO
		GameObject ad = Obj("GameNewsAd", newsPanel, null, false), buttons = Obj("Buttons", ad), desc = Obj("Icon+Description", ad);
		Label("Label", Button("Yes-Button", buttons, newsPanel, "yesButtonPressed"), "Yes");
		Label("Label", Button("No-Button", buttons, newsPanel, "noButtonPressed"), "No");
		Label("Label-Title", desc);
		Label("Label-Description", desc);
		Add<UITexture>("Texture", desc);
		Add<GameNewsGUI>(newsPanel, g => g.gameNewsGO = ad);
	}

	// the older start menu: taps on its 3D buttons, no GUI camera
	static void OldStartScene()
	{
		// the same camera and services as StartScene, but 3D menus in place of the NGUI root
		Camera(0, 2, -10);
		Services();
		Obj("Panel-Social", null, null, true, -140); // gameController slides it in (Social.showHideSocial)
		GameObject ship = Obj("Ship", null, null, true, 0, 0, 10);
		GameObject start = Obj("StartGameMenu", null, null, false), cont = Obj("ContinueGameMenu", null, null, false), yesNo = Obj("YesNoMenu", null, null, false);
		// the 3D buttons are tagged "Button"; start and continue sit at y 1, reset at y -1, yes
		// and no at x -1 and x 1
		Obj("start", start, "Button", true, 0, 1);
		Obj("continue", cont, "Button", true, 0, 1);
		Obj("reset", cont, "Button", true, 0, -1);
		Obj("yes", yesNo, "Button", true, -1);
		Obj("no", yesNo, "Button", true, 1);
		Add<StartScene>("StartScene", null, s =>
		{
			s.Ship = ship.transform; s.ShipHorn = Sound("ShipHorn", ship); s.StartGameMenu = start; s.ContinueGameMenu = cont; s.YesNoMenu = yesNo;
			// both highlight objects are inactive roots
			s.ActiveButton = Obj("ActiveButton", null, null, false); s.ActiveYesNoButton = Obj("ActiveYesNoButton", null, null, false);
			s.Smoke1 = Add<ParticleEmitter>("Smoke1", ship); s.Smoke2 = Add<ParticleEmitter>("Smoke2", ship);
		});
	}

	// ------------------------------------------------------------------ the rooms
	class Room
	{
		/// <summary>
		/// carries one room's objects from RoomStart through the level's method into RoomEnd; only
		/// one of Con and Corr is set, chosen by RoomStart's corridor flag, and Keys stays null
		/// unless the level sets it before RoomEnd
		/// </summary>
		public GameObject Gui, Main, Cam, Planes, Events, Keys;
		public Controls Con;
		public ControlsCorridor Corr;
		/// <summary>
		/// Spot adds to both lists together, so entry i of Spots is the camera place for trigger
		/// plane i of Triggers; RoomEnd passes them on as CameraPositions and ScaleGameobjects
		/// </summary>
		public readonly List<Transform> Spots = new List<Transform>();
		public readonly List<GameObject> Triggers = new List<GameObject>();
		/// <summary>
		/// item name to the names of the objects it opens; RoomEnd turns these names into objects
		/// for the item bar, so entries must be added before RoomEnd
		/// </summary>
		public readonly Dictionary<string, string[]> Opens = new Dictionary<string, string[]>();
	}

	static Room RoomStart(string roomName, bool corridor)
	{
		Room r = new Room();
		// every room starts its camera at (0, 1.5, -1)
		r.Cam = Camera(0, 1.5f, -1);
		r.Gui = Obj("!_GUI");
		r.Main = Obj("!_Main");
		GameObject tmp = Obj("Tmp", r.Main);
		// the corridor gets ControlsCorridor, CameraMoveCorridor with its Pivot and
		// MoveDisableCorridor; every other room gets Controls, CameraMoving and MoveDisable; both
		// kinds then share TutorialDrag
		if (corridor)
		{
			// the room name given here is also what RoomEnd leaves on the controls; the cabin
			// passes "100"
			r.Corr = Add<ControlsCorridor>(r.Gui, c => c.RoomName = roomName);
			CameraMoveCorridor cam = Add<CameraMoveCorridor>(r.Main, c => { c.MainCamera = r.Cam.transform; c.Tmp = tmp; c.Pivot = Obj("Pivot", r.Main).transform; c.Corr = r.Corr; });
			Add<MoveDisableCorridor>(r.Main, m => m.Cam = cam);
		}
		else
		{
			r.Con = Add<Controls>(r.Gui, c => c.RoomName = roomName);
			CameraMoving cam = Add<CameraMoving>(r.Main, c => { c.MainCamera = r.Cam.transform; c.Tmp = tmp; c.Con = r.Con; });
			Add<MoveDisable>(r.Main, m => m.Cam = cam);
		}
		Add<TutorialDrag>(r.Main);
		Obj("Walls");
		r.Planes = Obj("ScalingPlanes");
		r.Events = Obj("Events");
		return r;
	}

	// a camera spot: the plane tapped to go there (tag Scale or Move) and the spot itself
	static void Spot(Room r, string plane, string tag, float x, float y, float z, float yRot)
	{
		// e.g. Spot(r, "ScaleTV", "Scale", 0, 1, 2, 0) puts the trigger plane at (0, 1, 2) and the
		// camera spot "CamScaleTV" one unit nearer, at (0, 1, 1), turned 0 degrees about Y
		r.Triggers.Add(Obj(plane, r.Planes, tag, true, x, y, z));
		r.Spots.Add(Build.Spot("Cam" + plane, r.Planes, x, y, z - 1, yRot));
	}

	static GameObject Item(Room r, string name, GameObject parent = null, bool active = true)
	{
		// tagged "Items" and placed under Events unless a parent is given; inactive items are the
		// ones a lock, a person or the chest shows later
		GameObject go = Obj(name, parent ?? r.Events, "Items", active);
		// TakeItem gets both controls references; in any room one of them is null
		Add<TakeItem>(go, t => { t.Con = r.Con; t.Corr = r.Corr; t.YRotating = true; });
		return go;
	}

	static Animation Anim(GameObject go)
	{
		// the collider comes first, then the Animation that locks, doors and the chest play their
		// clips on
		Add<Collider>(go);
		return Add<Animation>(go);
	}

	/// <summary>
	/// without a type argument the lock is a plain OpenItem
	/// </summary>
	static GameObject Lock(Room r, string name, string tag, GameObject inside = null, GameObject younger = null) { return Lock<OpenItem>(r, name, tag, inside, younger); }

	static GameObject Lock<T>(Room r, string name, string tag, GameObject inside = null, GameObject younger = null) where T : OpenItem
	{
		GameObject go = Obj(name, r.Events, tag);
		Anim(go);
		// inside is the item the lock holds, younger goes to YangerItem as given, and each lock
		// gets its own LockedSound child
		Add<T>(go, o => { o.OpenAnimation = Clip("open"); o.CloseAnimation = Clip("close"); o.MyInsideItem = inside; o.YangerItem = younger; o.UnlockDelay = 0.5f; o.LockedSound = Sound("LockedSound", go); });
		return go;
	}

	static GameObject Door(Room r, string name, int scene, int cameraPosition, bool unlocked)
	{
		// tagged "Locked", with both card readers inactive and an end spot three units along the
		// door's local z
		GameObject go = Obj(name, r.Events, "Locked");
		Anim(go);
		GameObject red = Obj("RedCardReader", go, null, false), green = Obj("GreenCardReader", go, null, false);
		Transform end = Build.Spot(name + "Outside", go, 0, 0, 3);
		Add<ExitDoor>(go, d =>
		{
			// e.g. DoorCabin to scene 2 gets "Cabin", while the Helicopter door to scene 30 falls
			// past LevelNames and gets "Helicopter"
			d.Con = r.Con; d.Corr = r.Corr; d.MySceneNumber = scene; d.NextSceneCameraPosition = cameraPosition; d.NextSubSceneName = scene < LevelNames.Length ? LevelNames[scene] : name;
			d.RedCardReader = red; d.GreenCardReader = green; d.OpenAnimation = Clip("open"); d.CloseAnimation = Clip("close");
			d.CameraEndPosition = end; d.UNLOCKED = unlocked; d.LockedSound = Sound("LockedSound", go);
		});
		return go;
	}

	// the hint map: floor, room, the items found there, the items used there (MapLogic shows "Item_<name>" and "Item_<name>Use")
	static readonly string[] HintMap = {
		"1|Room100|FSKey1,FSPassword5959,FSTweezers,FSKey2,FSAccessCard|FSKey1,FSPassword5959,FSTweezers,FSKey2",
		"1|Corridor|CorridorKey|CorridorKey,FSAccessCard", "1|Room104|AccessCard104,FS104Key,FS104Coins|AccessCard104,FS104Key",
		"1|Reception|RecMagnet,RecKey,RecPassword9112,ReceptionKey3|RecMagnet,RecKey,RecPassword9112,FS104Coins,ReceptionKey3",
		"1|Room108|BarScrewdriver,PubCardKey108|BarScrewdriver,PubCardKey108", "2|Elevator|Fuse|Fuse",
		"2|Pub|FSMoney,PRGoldCard,UnbrakoTool,Glasses,BarMoney,WineBottle,FS108Wallet|FSMoney,PRGoldCard,UnbrakoTool,Glasses,BarMoney,WineBottle,FS108Wallet",
		"2|Room208|MSC208Key,MSCHook1,MSC209Plunger,MSC205Lockpick|MSC208Key,MSCHook1,MSC209Plunger,MSC205Lockpick",
		"3|Room307|MSC307Code5544,MSC307Control,MSC307Key|MSC307Code5544,MSC307Control,MSC307Key",
		"3|Deck|Emerald,Ruby,Saffire,HelicopterKey|Emerald,Ruby,Saffire,HelicopterKey" };

	// the GUI of a room: controls' settings, the item bar, keypad, map, hints, popup, instructions and requesters
	static void RoomEnd(Room r)
	{
		// builds the room's whole GUI, then fills in the controls' fields, so the level's spots,
		// locks and Opens entries must all exist before it runs
		GameObject ui = Obj("UI Root");
		GameObject buttons = Obj("InGameButtons", ui);
		GameObject activeMap = Obj("ActiveMapButton", ui, null, false), activeCode = Obj("ActiveCodingButton", ui, null, false);
		GameObject mapLogic = Obj("Panel-Map", ui);
		// only the menu button gets a padding, 10 from the top and 10 from the right of the top
		// right corner
		Add<UI_Element>(Button("Button-Menu", buttons, mapLogic, "menuButtonPressed"), e => { e.Anchor = UI_Element._Anchor._Top_Right; e.Padding.Top = 10; e.Padding.Right = 10; });
		Add<UI_Element>(Button("Button-Hint", buttons, mapLogic, "hintButtonPressed"), e => e.Anchor = UI_Element._Anchor._Bottom_Left);
		GameObject mapButton = Button("Button-Map", buttons, mapLogic, "mapButtonPressed");
		// the map button carries two UIButtonMessages: one to the map logic and one to !_Main
		Add<UIButtonMessage>(mapButton, b => { b.target = r.Main; b.functionName = "MoveCameraDisable"; });
		Add<MapButton>(Obj("MapButton", ui, "MapButton"));
		Obj("MainMenuButton", buttons);

		GameObject hintMap = Obj("HintMap", ui, null, false);
		Button("Button-HintMapExit", hintMap, mapLogic, "exitButton");
		// each row splits on "|" into floor, room, items found and items used; e.g.
		// "2|Elevator|Fuse|Fuse" gives Floor2, then an inactive Elevator with Item_Fuse and
		// Item_FuseUse
		foreach (string floorRooms in HintMap)
		{
			string[] f = floorRooms.Split('|');
			// the floor is looked up first so rooms of one floor can share it; a null result makes
			// a new floor under HintMap
			GameObject floor = Engine.FindAny("HintMap/Floor" + f[0]) ?? Obj("Floor" + f[0], hintMap);
			GameObject room = Obj(f[1], floor, null, false);
			foreach (string item in f[2].Split(',')) Obj("Item_" + item, room, null, false);
			foreach (string item in f[3].Split(',')) Obj("Item_" + item + "Use", room, null, false);
		}
		Add<MapLogic>(mapLogic, m => { m.mapInfoText = Label("Label-MapInfo", hintMap); m.hintMap = hintMap; m.inGameButtons = buttons; });

		// the map window: three inactive floors, sixty position spots at local x 0 to 59, and the
		// MeInMap marker
		GameObject map = Obj("Map", ui, null, false);
		Button("ExitMapButton", map, r.Main, "InvokeMoveCameraDisable");
		Add<MapScript>(map, m =>
		{
			m.Floor = new[] { Obj("Floor1", map, null, false), Obj("Floor2", map, null, false), Obj("Floor3", map, null, false) };
			m.MapPositions = Enumerable.Range(0, 60).Select(i => Build.Spot("MapPosition" + i, map, i, 0, 0)).ToArray();
			m.MeInMap = Obj("MeInMap", map).transform;
		});
		// the GUI object gets MapOn pointing at this same map window
		Add<MapOn>(r.Gui, m => m.Map = map);

		Add<Hints>(Obj("HintsPurchase", ui));
		// the purchase panel, the hint requester and the popup all start at local y -5000
		GameObject purchase = Obj("Panel-Purchase", ui, null, true, 0, -5000);
		// the HintsPurchase object made two lines above, which every purchase and hint requester
		// button targets
		GameObject hints = Engine.FindAny("HintsPurchase");
		Label("Label-Price", Obj("Price", Button("Button-2Hints", purchase, hints, "hints2")));
		Label("Label-Price", Obj("Price", Button("Button-5Hints", purchase, hints, "hints5")));
		Button("Button-PurchaseFacebook", purchase, hints, "fbButton");
		Button("Button-PurchaseTwitter", purchase, hints, "twButton");
		Button("Button-PurchaseRate", purchase, hints, "rateButton");
		Button("Button-PurchaseClose", purchase, hints, "hintsClose");
		GameObject ask = Obj("Panel-HintsRequester", ui, null, true, 0, -5000);
		Label("Label-HintsRequester", ask);
		Button("Button-HintYes", ask, hints, "hintsRequesterYes");
		Button("Button-HintNo", ask, hints, "hintsRequesterNo");

		GameObject popup = Obj("PopupMessage", ui, null, true, 0, -5000);
		Add<Messages>(popup);
		Label("Label", popup);
		// the popup's button sends messageButtonPressed to the popup itself, where Messages sits
		Button("Button-Popup", popup, popup, "messageButtonPressed");

		GameObject instructionsPanel = Obj("Panel-Instructions", ui);
		GameObject instructions = Obj("Instructions", instructionsPanel, null, false);
		// three pages, labels "Page1" to "Page3", handed to Instructions as GameObjects
		Add<Instructions>(instructionsPanel, i => { i.instructions = instructions; i.pages = Enumerable.Range(1, 3).Select(p => Label("Page" + p, instructions, "Instructions page " + p).gameObject).ToArray(); });
		Button("NextButton", instructions, instructionsPanel, "nextPage");
		Button("PrevButton", instructions, instructionsPanel, "previousPage");
		Button("Button-InstructionsClose", instructions, instructionsPanel, "CloseButton");
		// each room gets its own yes/no, info and menu requesters, as the start menu does
		Requesters(ui);
		Add<showAdOnNextSceneLoad>(Obj("showAdOnNextSceneLoad"));

		GameObject bar = Obj("Drag and Drop Root", ui);
		UIPanel barPanel = Add<UIPanel>(bar);
		// one bar entry for every item found in any HintMap row, 34 in all, not only the items of
		// this room
		foreach (string item in HintMap.SelectMany(f => f.Split('|')[2].Split(',')))
		{
			string[] opens;
			r.Opens.TryGetValue(item, out opens);
			// e.g. in the cabin "FSKey1" maps to "BadDrawersR", so its entry opens that lock; an
			// item with no entry gets an empty array
			Add<InventoryItem>(Obj("Item_" + item, bar, "MenuItems"), i => i.Opens = (opens ?? new string[0]).Select(o => Engine.FindAny(o)).ToArray());
		}

		// Elevator sets Keys to its gears panel, so only the other rooms get this keypad
		if (r.Keys == null)
		{
			r.Keys = Obj("Keypad", ui, null, false);
			Add<CodingKeys>(r.Keys, k => { k.Con = r.Con; k.MyScreen = Add<TextMesh>("Screen", r.Keys); });
			// ten digit keys "0" to "9" tagged Numbers, plus "C" and "Off" tagged NotNumbers
			for (int i = 0; i < 10; i++) Obj("" + i, r.Keys, "Numbers");
			Obj("C", r.Keys, "NotNumbers");
			Obj("Off", r.Keys, "NotNumbers");
		}
		// half a unit in front of the room camera, as its child, so it follows the camera
		Transform show = Build.Spot("ShowItemPosition", r.Cam, 0, 0, 0.5f);
		if (r.Con != null)
		{
			Controls c = r.Con;
			// a ScalingPlanes set by the level (the pub sets PokerPlanes) is kept; otherwise it
			// gets the room's planes
			c.Cam = r.Main.GetComponent<CameraMoving>(); c.ScalingPlanes = c.ScalingPlanes ?? r.Planes; c.Events = r.Events; c.CameraPositions = r.Spots.ToArray(); c.ScaleGameobjects = r.Triggers.ToArray();
			c.ShowItemPosition = show; c.CodingKeys = r.Keys; c.ActiveCodingButton = activeCode; c.ActiveMapButton = activeMap; c.Map = map; c.TakeItemAudio = Sound("TakeItemAudio", r.Gui);
		}
		else
		{
			ControlsCorridor c = r.Corr;
			c.Cam = r.Main.GetComponent<CameraMoveCorridor>(); c.ScalingPlanes = r.Planes; c.CameraPositions = r.Spots.ToArray(); c.ScaleGameobjects = r.Triggers.ToArray();
			c.ShowItemPosition = show; c.CodingKeys = r.Keys; c.ActiveCodingButton = activeCode; c.ActiveMapButton = activeMap; c.Map = map; c.TakeItemAudio = Sound("TakeItemAudio", r.Gui);
			// the corridor's bar starts hidden at alpha 0; ItemMenu switches it between 0 and 1 on
			// each OnOpen
			barPanel.alpha = 0;
			GameObject itemMenu = Obj("ItemMenu", ui);
			Add<ItemMenu>(itemMenu, m => m.Bar = barPanel);
			c.MainItemMenu = itemMenu;
			Obj("Button-Items", buttons, "MainItemsMenu");
		}
	}

	// level 1: the corridor, 22 spots along it; swipes go forward and back
	static void Corridor()
	{
		// the corridor runs with the corridor controls, not Controls
		Room r = RoomStart("Corridor", true);
		// spots 0 to 10 line z 0 facing 90 degrees, spots 11 to 21 line z 4 facing 270, x being (i
		// % 11) * 2; e.g. i 13 gives x 4, z 4, facing 270
		for (int i = 0; i < 22; i++) Spot(r, "MoveC" + i, "Move", i % 11 * 2, 1.5f, i < 11 ? 0 : 4, i < 11 ? 90 : 270);
		Door(r, "DoorCabin", 2, 3, true);
		// the elevator door starts locked and is opened by CorridorKey, set in Opens below
		Door(r, "DoorElevator", 4, 3, false);
		Item(r, "CorridorKey");
		r.Opens["CorridorKey"] = new[] { "DoorElevator" };
		RoomEnd(r);
	}

	// level 2: the first cabin, with the tutorial
	static void Cabin()
	{
		Room r = RoomStart("100", false);
		// the tutorial's arrows, and its hand, inactive under HandParent at (100, -50)
		GameObject arrows = Obj("Arrows", r.Main), hand = Obj("Hand", Obj("HandParent", r.Main, null, true, 100, -50), null, false);
		Add<TutorialTap>(r.Main, t => { t.arrows = arrows; t.hand = hand; });
		Spot(r, "ScaleTV", "Scale", 0, 1, 2, 0);
		Spot(r, "ScaleBadDrawersR", "Scale", 2, 0.5f, 1, 250);
		Spot(r, "ScaleSafe", "Scale", -2, 1, 1, 270);
		Spot(r, "ScaleDoor", "Scale", 0, 1, -2, 180);
		Spot(r, "MoveCenter", "Move", 0, 1.5f, 0, 0);
		Item(r, "FSKey1");
		// the password starts inactive inside the right bed drawers, which FSKey1 opens
		GameObject password = Item(r, "FSPassword5959", null, false);
		Lock(r, "BadDrawersR", "Locked", password);
		GameObject key2 = Item(r, "FSKey2", null, false);
		// the safe is tagged "Code" and holds FSKey2, which then opens the exit door
		GameObject safe = Lock(r, "Safe", "Code", key2);
		GameObject wardrobe = Obj("Wardrobe", r.Events, "Events");
		Anim(wardrobe);
		Add<FlipItem>(wardrobe, f => { f.OpenAnimation = Clip("open"); f.CloseAnimation = Clip("close"); });
		Add<Rotate>("Fan", r.Events, f => f.YRotating = true);
		Door(r, "ExitDoor", 1, 6, false);
		r.Opens["FSKey1"] = new[] { "BadDrawersR" };
		r.Opens["FSKey2"] = new[] { "ExitDoor" };
		RoomEnd(r);
		// added after RoomEnd because r.Keys, the keypad, only exists once RoomEnd has built it
		Add<CodeLock>(safe, c => { c.Code = "5959"; c.PasswordItem = "FSPassword5959"; c.Keys = r.Keys; c.Con = r.Con; });
	}

	// level 3: the pub, its people, the poker table and the disco's guard
	static void Pub()
	{
		Room r = RoomStart("Pub", false);
		Spot(r, "ScaleBar", "Scale", 0, 1, 3, 0);
		Spot(r, "ScalePoker", "Scale", 3, 1, 0, 90);
		Spot(r, "ScaleDisco", "Scale", -3, 1, 0, 270);
		Spot(r, "MovePubCenter", "Move", 0, 1.5f, 0, 0);
		// set before RoomEnd, which keeps it rather than the room's planes
		r.Con.ScalingPlanes = Obj("PokerPlanes", r.Planes);
		Item(r, "FSMoney");
		Item(r, "UnbrakoTool");
		GameObject glasses = Item(r, "Glasses", null, false), money = Item(r, "BarMoney", null, false), wine = Item(r, "WineBottle", null, false);
		// setting tag on the component sets the tag of its object
		Add<ManInBar>("ManInBar", r.Events, m => { m.MyMessage = "A drink, please"; m.MyGlasses = glasses; m.MyMoney = money; }).tag = "Events";
		// the pub's emerald is made here, inactive, for PoolBarman
		Add<PoolBarman>("PoolBarman", r.Events, p => { p.BottleOfWine = wine; p.ComponentsBottles = Obj("ComponentsBottles", r.Events, null, false); p.Emerald = Item(r, "Emerald", null, false); }).tag = "Events";
		Add<SeyMessage>("Receptionist", r.Events).tag = "Events";
		Lock<OrderDrinkInPub>(r, "BarCounter", "Locked");
		GameObject poker = Obj("PokerMan", r.Events, "Events");
		// each card starts inactive under PokerMan at y 1, with its end place "<name>Place" half a
		// unit along z
		Func<string, GameObject> card = n =>
		{
			GameObject go = Obj(n, poker, null, false, 0, 1, 0);
			Add<PockerCardsMove>(go, c => { c.MyEndPos = Build.Spot(n + "Place", poker, 0, 0, 0.5f); c.ParentObj = poker; });
			return go;
		};
		Add<PockerMan>(poker, p =>
		{
			p.Con = r.Con; p.My4 = card("Card4"); p.My5 = card("Card5"); p.NoMans6 = card("NoMans6"); p.NoMans8 = card("NoMans8"); p.NoMans10 = card("NoMans10");
			p.YesMans8 = card("YesMans8"); p.YesMans10 = card("YesMans10"); p.YesMy10 = card("YesMy10"); p.MyGoldCard = Item(r, "PRGoldCard", null, false); p.MyWine = wine;
		});
		// the ruby is inside the disco door, and DiscoGuard gets that door
		GameObject discoDoor = Lock(r, "DiscoDoor", "Locked", Item(r, "Ruby", null, false));
		Add<DiscoGuard>("DiscoGuard", r.Events, d => d.MyGuardObject = discoDoor).tag = "Events";
		GameObject wallet = Item(r, "FS108Wallet", null, false);
		GameObject giver = Obj("WalletGiver", r.Events);
		Add<GiveMeCard>(giver, g => g.MyCard = wallet);
		// the drawer starts unlocked, and its younger item is the giver of the wallet
		Lock(r, "Drawer108", "Locked", null, giver).GetComponent<OpenItem>().UNLOCKED = true;
		r.Opens["UnbrakoTool"] = new[] { "ManInBar" };
		r.Opens["BarMoney"] = new[] { "PoolBarman" };
		r.Opens["FSMoney"] = new[] { "PokerMan" };
		r.Opens["PRGoldCard"] = new[] { "DiscoGuard" };
		RoomEnd(r);
	}

	// level 4: the elevator, its floor buttons and the gear wheels that open the third floor
	static void Elevator()
	{
		Room r = RoomStart("Elevator", false);
		Spot(r, "ScaleElevatorPanel", "Scale", 0, 1, 3, 0);
		Spot(r, "ScaleGears", "Scale", 3, 1, 0, 90);
		Spot(r, "ScaleButtons", "Scale", -3, 1, 0, 270);
		Spot(r, "MoveLobby", "Move", 0, 1.5f, 0, 0);
		Item(r, "Fuse");
		GameObject doors = Obj("ElevatorDoors", r.Events, "Events");
		Anim(doors);
		elevator elev = Add<elevator>(doors, e => { e.OpenAnimation = Clip("open"); e.CloseAnimation = Clip("close"); });
		// the panel, opened by the fuse, has the elevator doors as its younger item
		Lock(r, "ElevatorPanel", "Locked", null, doors);
		// floor 1 goes to scene 1 (Corridor), floor 2 to 3 (Pub), floor 3 to 5 (Deck); camera
		// position 6 on floor 1, 3 on the others
		int[] scenes = { 1, 3, 5 };
		for (int i = 1; i <= 3; i++)
		{
			GameObject b = Obj("Floor" + i + "Button", r.Events, "Events");
			int floor = i;
			Add<ElevatorButtons>(b, e =>
			{
				e.Elev = elev; e.SceneNum = scenes[floor - 1]; e.SubSceneName = LevelNames[scenes[floor - 1]]; e.CameraPosNum = floor == 1 ? 6 : 3; e.MyFloorNum = floor;
				e.MyGreenLight = Obj("GreenLight", b, null, false); e.MyRedLight = Obj("RedLight", b, null, false);
				e.MyRedFone = Obj("RedFone", b, null, false); e.MyGrayFone = Obj("GrayFone", b, null, false); e.MySound = Sound("ButtonSound", b);
			});
		}
		GameObject box = Obj("GearsBox", r.Events, null, true, 0, 0, 5);
		Add<Collider>(Obj("GearsBack", box, null, true, 0, 0.5f, 0.5f), c => c.size = new Vector3(4, 3, 0.2f)); // behind the wheels: a wheel off it goes back
		// three wheels at x -1, y 0, 0.5 and 1; each wheel's right place is at x 1 on its own
		// height
		GameObject[] wheels = Enumerable.Range(0, 3).Select(i => Obj("Wheel" + i, box, "Wheels", true, -1, i * 0.5f, 0)).ToArray();
		for (int i = 0; i < 3; i++)
		{
			int n = i;
			Add<Collider>(wheels[i]);
			Add<WheelElewatorBox>(wheels[i], w => { w.MyCorrectPosition = Build.Spot("WheelPlace" + n, box, 1, n * 0.5f, 0); w.MyNum = n; w.Con = r.Con; });
		}
		Add<WheelElewatorBoxMain>(box, m => { m.Wheels = wheels; m.Con = r.Con; m.MySound = Sound("GearsSound", box); });
		// set before RoomEnd, so no keypad is made here and this panel becomes the controls'
		// CodingKeys
		r.Keys = Obj("GearsPanel", r.Events, null, false);
		Obj("Button-GearsClose", r.Keys, "MessageButton");
		r.Opens["Fuse"] = new[] { "ElevatorPanel" };
		RoomEnd(r);
	}

	// level 5: the deck, the chest with its three stones and the helicopter
	static void Deck()
	{
		Room r = RoomStart("Deck", false);
		Spot(r, "ScaleChest", "Scale", 0, 1, 3, 0);
		Spot(r, "ScaleHelicopter", "Scale", 3, 1, 0, 90);
		Spot(r, "MoveDeck", "Move", 0, 1.5f, 0, 0);
		// the three gems are plain items here; in the pub the emerald and ruby are given out
		// inactive
		foreach (string gem in new[] { "Emerald", "Ruby", "Saffire" }) Item(r, gem);
		GameObject chest = Obj("Chest", r.Events);
		Anim(chest);
		// StonesChest opens when its count reaches Stones, 3 by default, matching the three stones
		// made below; only then may the key show
		Add<StonesChest>(chest, c => { c.OpenAnimation = Clip("open"); c.MyInsideItem = Item(r, "HelicopterKey", null, false); });
		GameObject top = Obj("ChestTop", r.Events);
		foreach (string gem in new[] { "Emerald", "Ruby", "Saffire" })
		{
			// each stone is tagged Events and gets an inactive gem under ChestTop; e.g. "Ruby"
			// opens "StoneRuby"
			GameObject stone = Obj("Stone" + gem, top, "Events");
			Add<StonesOnChestTop>(stone, s => { s.MyObj = Obj("Gem" + gem, top, null, false); s.MyParent = chest; });
			r.Opens[gem] = new[] { "Stone" + gem };
		}
		// scene 30 lies past LevelNames, so the door's sub-scene name is "Helicopter"
		Door(r, "Helicopter", 30, 0, false);
		r.Opens["HelicopterKey"] = new[] { "Helicopter" };
		RoomEnd(r);
	}

	// level 30: the helicopter flies its path; level 31: the game over screen
	static void Helicopter()
	{
		Camera(0, 5, -20);
		GameObject path = Obj("Path");
		Add<fly>("Helicopter", null, f =>
		{
			// three positions: up, away, and a turn of 90 degrees at the same place; the three
			// arrays are read by index, and only the third step rotates
			f.Positions = new[] { Build.Spot("Up", path, 0, 10, 0), Build.Spot("Away", path, 0, 10, 20), Build.Spot("Turn", path, 0, 10, 20, 90) };
			f.RotateSpeed = new[] { 2f, 2f, 2f }; f.ChangePositonSpeed = new[] { 5f, 5f, 5f }; f.IsRotating = new[] { false, false, true };
		});
	}

	static void GameOverScene()
	{
		Camera(0, 0, -10);
		GameObject panel = Obj("Panel-GameOver");
		GameObject screen = Obj("GameOverScreen", panel, null, false);
		// two store ids for the other games' buttons
		Add<GameOver>(panel, g => { g.gameOverScreen = screen; g.otherGamesAndroid_Id = new[] { "com.dormeza.escapehouse", "com.dormeza.escapeprison" }; });
		Button("Button-GameOverMenu", screen, panel, "mainMenuButtonPressed");
		Button("Button-GameOverRate", screen, panel, "rateButtonPressed");
		Button("Button-Game1", screen, panel, "game1ButtonPressed");
		Button("Button-Game2", screen, panel, "game2ButtonPressed");
		// the game over scene also gets a GotoFirst object
		Add<GotoFirst>(Obj("GotoFirst"));
	}
}
