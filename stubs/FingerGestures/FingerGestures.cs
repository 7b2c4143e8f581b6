// Stand-in for FingerGestures (the touch gesture package): the gesture events that the scripts take, and what its recognizers do:
// a finger down, a tap, drag or swipe, and the finger up on an object (the Selection) go to every active object as
// OnFingerDown<view>, OnTap<view> / OnDrag<view> / OnSwipe<view>, OnFingerUp<view>, where view is "Main" (the 3D view),
// "GUI" (the GUI camera) or "" (the start scene). While "!_FingerGestureObj" is inactive no gesture is sent.
using System.Linq;
using UnityEngine;

public class Gesture
{
	public GameObject Selection;
}

public class TapGesture : Gesture { }

public class DragGesture : Gesture
{
	public Vector2 DeltaMove;
}

public class SwipeGesture : Gesture
{
	public FingerGestures.SwipeDirection Direction;
}

public class FingerDownEvent
{
	public GameObject Selection;
	public FingerGestures.Finger Finger = new FingerGestures.Finger();
}

public class FingerUpEvent
{
	public GameObject Selection;
	public FingerGestures.Finger Finger = new FingerGestures.Finger();
}

public static class FingerGestures
{
	public enum SwipeDirection { Right, Left, Up, Down }

	public class Finger
	{
		public int Index;
	}

	public static void Tap(GameObject selection, string view) { Gesture("OnTap" + view, new TapGesture { Selection = selection }, view); }

	public static void Drag(GameObject selection, Vector2 move, string view) { Gesture("OnDrag" + view, new DragGesture { Selection = selection, DeltaMove = move }, view); }

	public static void Swipe(GameObject selection, SwipeDirection direction, string view) { Gesture("OnSwipe" + view, new SwipeGesture { Selection = selection, Direction = direction }, view); }

	public static void Down(GameObject selection, string view) { Send("OnFingerDown" + view, new FingerDownEvent { Selection = selection }); }

	public static void Up(GameObject selection, string view) { Send("OnFingerUp" + view, new FingerUpEvent { Selection = selection }); }

	static void Gesture(string message, Gesture gesture, string view)
	{
		Down(gesture.Selection, view);
		Send(message, gesture);
		Up(gesture.Selection, view);
	}

	static void Send(string message, object e)
	{
		GameObject gate = Engine.FindAny("!_FingerGestureObj");
		if (gate != null && !gate.activeInHierarchy) return;
		foreach (GameObject go in Engine.Objects.ToList())
			if (go.activeInHierarchy) go.SendMessage(message, e, SendMessageOptions.DontRequireReceiver);
	}
}
