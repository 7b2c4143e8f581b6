using UnityEngine;

// the room view's camera: goes to the spot that Controls chose and turns about Y with the player's drag
public class CameraMoving : MonoBehaviour {
	public Transform MainCamera;
	public GameObject Tmp;
	public Controls Con;
	public float Speed = 5f;
	public float DragDegrees = 0.3f; // turn for one pixel of drag
	public float DragUnits = 0.01f;  // wheel move for one pixel of drag
	[HideInInspector]
	public Transform ScalePlane;
	[HideInInspector]
	public bool ScalingCamera, Rotating, NGUIDraging;
	[HideInInspector]
	public int tut = -1; // the tutorial's step: only step 4 turns the view

	void setTut (int id) {
		tut = id;
	}

	void Update () {
		if (!ScalingCamera)
			return;
		MainCamera.position = Vector3.Lerp(MainCamera.position, ScalePlane.position, Time.deltaTime * Speed);
		if (Rotating)
			Turn(Quaternion.Lerp(MainCamera.rotation, ScalePlane.rotation, Time.deltaTime * Speed));
		if (Vector3.Distance(MainCamera.position, ScalePlane.position) < 0.01f && (!Rotating || Quaternion.Angle(MainCamera.rotation, ScalePlane.rotation) < 0.5f)) {
			MainCamera.position = ScalePlane.position;
			if (Rotating)
				Turn(ScalePlane.rotation);
			ScalingCamera = false;
		}
	}

	protected virtual void Turn (Quaternion rotation) {
		MainCamera.rotation = rotation;
	}

	void OnDragMain (DragGesture gesture) {
		if (Con != null && Con.WheelDragging && Con.ElewatorWheel != null)
			Con.ElewatorWheel.position += (Vector3)gesture.DeltaMove * DragUnits;
		else if (!NGUIDraging && (tut == -1 || tut == 4))
			Turn(Quaternion.Euler(0, -gesture.DeltaMove.x * DragDegrees, 0) * MainCamera.rotation);
	}
}
