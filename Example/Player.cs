// The player's commands: what a touch on the screen does, and what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Player
{
	/// <summary>
	/// Lists every command that Do accepts. Words in capitals are arguments, and an optional part
	/// is in brackets, so "drag 40" drags 40 pixels across "Walls", with DY 0.
	/// </summary>
	public const string Help = "commands: tap OBJECT | press BUTTON | drag DX [DY [OBJECT]] | swipe forward|back | drop ITEM OBJECT | wait SECONDS | look | quit";

	/// <summary>
	/// An object shows under "Objects" in Look when its tag is in this list or when it has an
	/// Animation; objects with the GUI tags below show under "Buttons".
	/// </summary>
	static readonly string[] SceneTags = { "Scale", "Move", "Items", "Events", "Locked", "Code", "Wheels", "Button" };
	static readonly string[] GuiTags = { "Numbers", "NotNumbers", "MessageButton", "MapButton", "MainItemsMenu" };

	// Does one command; a touch is followed by a second of play. Returns what is to be printed.
	public static string Do(string line)
	{
		// Empty entries are dropped, so "tap   Door" gives two words. An empty line gives no words
		// at all: w[0] then throws IndexOutOfRangeException, and the catch below answers with the
		// help text.
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w[0])
			{
				case "tap":
					// The second argument is "" while any object in the scene holds a StartScene,
					// and "Main" in every other case.
					FingerGestures.Tap(Target(w[1]), Engine.Objects.Any(g => g.GetComponent<StartScene>() != null) ? "" : "Main");
					break;
				case "press":
					GameObject button = Target(w[1]);
					// The GUI gets the tap first, then NGUI's click.
					FingerGestures.Tap(button, "GUI");
					UICamera.Click(button);
					FingerGestures.Tap(null, "Main"); // the main view sees the touch too, behind the GUI
					break;
				case "drag":
					// A missing DY is 0, and a missing OBJECT drags "Walls".
					FingerGestures.Drag(Target(w.Length > 3 ? w[3] : "Walls"), new Vector2(Number(w[1]), w.Length > 2 ? Number(w[2]) : 0), "Main");
					break;
				case "swipe":
					if (w[1] != "forward" && w[1] != "back") return "swipe forward or swipe back";
					FingerGestures.Swipe(null, w[1] == "forward" ? FingerGestures.SwipeDirection.Up : FingerGestures.SwipeDirection.Down, "Main");
					break;
				case "drop":
					GameObject item = Target("Drag and Drop Root/Item_" + w[1]);
					// InBar needs "Item_<name>Used" to be saved as 0, so an item that was never
					// taken or is already used is refused before anything is touched.
					if (!item.GetComponent<InventoryItem>().InBar) return w[1] + " is not in the item bar";
					GameObject surface = Target(w[2]);
					// The item is pressed before UICamera.DragDrop gives it the surface and
					// released after it, so the drop falls inside one press.
					FingerGestures.Down(item, "GUI");
					UICamera.DragDrop(item, surface);
					FingerGestures.Up(item, "GUI");
					break;
				case "wait":
					Engine.Run(Number(w[1]));
					return "";
				case "look":
					return Look();
				default:
					return "unknown command '" + w[0] + "'. " + Help;
			}
		}
		catch (IndexOutOfRangeException) { return "that command needs more words. " + Help; }
		catch (ArgumentException e) { return e.Message; }
		// One second of play after every touch command. "wait", "look" and every error answer
		// return before this line.
		Engine.Run(1);
		return "";
	}

	static float Number(string s)
	{
		float f;
		// Invariant culture, so "1.5" parses the same on any machine, and a comma decimal such as
		// "1,5" is refused.
		if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) throw new ArgumentException("'" + s + "' is not a number");
		return f;
	}

	static GameObject Target(string name)
	{
		GameObject go = GameObject.Find(name);
		// A found object that sits in a hidden panel counts as missing, just as a missing name
		// does, so a command cannot reach it.
		if (go == null || Hidden(go)) throw new ArgumentException("nothing called '" + name + "' is on the screen");
		return go;
	}

	// panels out of sight sit at y -5000
	static bool Hidden(GameObject go)
	{
		// Every ancestor is checked, so a child at local y 0 under a panel at y -5000 is hidden
		// too.
		for (Transform t = go.transform; t != null; t = t.parent)
			if (t.localPosition.y <= -4000) return true;
		return false;
	}

	// What the screen shows: the level, the camera's spot, the objects that matter, the item bar, buttons and texts.
	public static string Look()
	{
		StringBuilder s = new StringBuilder();
		s.AppendLine("Level " + Application.loadedLevel + " " + Application.loadedLevelName);
		Camera cam = Camera.main;
		if (cam != null)
		{
			Vector3 p = cam.transform.position;
			s.Append("Camera at " + p + ", turned " + Math.Round(cam.transform.eulerAngles.y) + " degrees");
			// The camera spot is shown only in scenes with a Controls or a ControlsCorridor.
			s.AppendLine(Engine.Objects.Any(g => g.GetComponent<Controls>() != null || g.GetComponent<ControlsCorridor>() != null) ? ", spot " + SetStaticData.GetCameraPos() : "");
		}
		List<GameObject> shown = Engine.Objects.Where(g => g.activeInHierarchy && !Hidden(g)).ToList();
		s.AppendLine("Objects: " + string.Join(", ", shown.Where(g => SceneTags.Contains(g.tag) || g.GetComponent<Animation>() != null).Select(g =>
		{
			Animation a = g.GetComponent<Animation>();
			// An animated object also shows the clip it last played, as in "Chest (open)".
			return g.name + (a != null && a.LastPlayed != null ? " (" + a.LastPlayed + ")" : "");
		})));
		UIPanel bar = shown.Where(g => g.name == "Drag and Drop Root").Select(g => g.GetComponent<UIPanel>()).FirstOrDefault();
		// Item names lose their first five characters, the "Item_" prefix, so "Item_Key" is listed
		// as Key. A bar whose alpha is 0 is listed only as hidden.
		if (bar != null)
			s.AppendLine("Item bar" + (bar.alpha > 0 ? ": " + string.Join(", ", shown.Select(g => g.GetComponent<InventoryItem>()).Where(i => i != null && i.InBar).Select(i => i.name.Substring(5))) : " (hidden)"));
		s.AppendLine("Buttons: " + string.Join(", ", shown.Where(g => g.GetComponent<UIButtonMessage>() != null || GuiTags.Contains(g.tag) || g.name == "MainMenuButton").Select(g => g.name)));
		foreach (GameObject g in shown)
		{
			UILabel label = g.GetComponent<UILabel>();
			TextMesh mesh = g.GetComponent<TextMesh>();
			string text = label != null ? label.text : mesh != null ? mesh.text : "";
			// Newlines become spaces, so each text keeps to one output line, prefixed with its
			// parent's name.
			if (text != "") s.AppendLine("  " + g.transform.parent.name + "/" + g.name + ": " + text.Replace("\n", " "));
		}
		return s.ToString().TrimEnd();
	}
}
