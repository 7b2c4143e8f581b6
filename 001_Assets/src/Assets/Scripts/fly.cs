/*
 * One second after start, moves the object through Positions in order, using each waypoint's own
 * speeds; after the last waypoint it sends reset messages and loads scene index 31.
 */
using UnityEngine;

public class fly : MonoBehaviour {
	Transform Me;
	public Transform[] Positions;
	public float[] RotateSpeed;
	public float[] ChangePositonSpeed;
	public bool[] IsRotating;
	public int posnum;
	bool Flying;
	void Start () {
		Invoke ("Fly", 1);
		posnum = 0;
		Me = transform;	
	}
	void Fly(){
		Flying = true;
	}
	void EndGame(){
		GameObject.Find("GameFunctions").SendMessage("resetPlayerPrefs");
		GameObject.Find("AdController").SendMessage("resetTimedAdsTimer");
		Application.LoadLevel(31);
	}
	void CameraRot(){

	}
	void Update () {
		if (Flying) {
			Me.position = Vector3.MoveTowards (Me.position, Positions [posnum].position, Time.deltaTime*ChangePositonSpeed[posnum]);
			Me.rotation = Quaternion.Lerp (Me.rotation, Positions [posnum].rotation, Time.deltaTime * RotateSpeed[posnum]);
			// Rotating waypoints advance once within 15 degrees of their rotation, others once
			// within 0.2 units; with three positions, posnum reaching 3 stops the flight.
			if(IsRotating[posnum]){
				if(Quaternion.Angle(Me.rotation,Positions [posnum].rotation)<15){
					posnum++;
				}
				if(posnum == Positions.Length){
					Flying=false;
					EndGame();
				}
			}else{
				if(Vector3.Distance(Me.position,Positions [posnum].position)<0.2f) {
					posnum++;
				}
				if(posnum == Positions.Length){
					Flying=false;
					EndGame();
				}
			}
		}
	}
}
