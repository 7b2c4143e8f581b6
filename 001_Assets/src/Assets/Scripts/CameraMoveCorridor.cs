using UnityEngine;

// the corridor's camera: as in the rooms, turned with its Pivot; a swipe up or down goes forward or back
public class CameraMoveCorridor : CameraMoving {
	public Transform Pivot;
	public ControlsCorridor Corr;

	protected override void Turn (Quaternion rotation) {
		Pivot.rotation = rotation;
		MainCamera.rotation = rotation;
	}

	void OnSwipeMain (SwipeGesture gesture) {
		if (gesture.Direction == FingerGestures.SwipeDirection.Up || gesture.Direction == FingerGestures.SwipeDirection.Down)
			Corr.SwipeChangeCameraPosition(Pivot.eulerAngles.y, gesture.Direction == FingerGestures.SwipeDirection.Up);
	}
}
