using UnityEngine;

// the GUI's screen, that UI_Element anchors its elements to
public static class GUISettings {
	public static Vector2 MyScreen { get { return new Vector2(Screen.width, Screen.height); } }
}
