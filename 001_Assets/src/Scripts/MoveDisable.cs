using UnityEngine;

public class MoveDisable : MonoBehaviour {

	public CameraMoving Cam;  // 2d move for control


	// Set camera draging off
	public void MoveCameraDisable() {

        Cam.NGUIDraging = !Cam.NGUIDraging;

	}

	public void InvokeMoveCameraDisable(){
		Invoke("MoveCameraDisable", 0.5f);
	}

	

}
