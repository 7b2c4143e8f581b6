/*
 * Snaps a dragged wheel into its slot when it comes close, saves that under the object's name in
 * PlayerPrefs, and reports its index to the parent through WheelRun, which later sends
 * StartRotate. A saved key restores the placed state on load.
 */
using UnityEngine;

public class WheelElewatorBox : MonoBehaviour {
	public Transform MyCorrectPosition;
	Transform My;
	Vector3 MyPos;
	bool MoveToMypos;
	bool rotate;
	public float rotatespeed;
	public bool correctposition;
	public int MyNum;
	bool WasStarted;
	string MyName;
	public AudioSource MySound;
	public Controls Con;
	Vector3 temppos;
	void Start () {
		MyName = name;
		MyPos = MyCorrectPosition.position;
		My = transform;
		// Zero would leave the later spin standing still, so it defaults to 1.
		if (rotatespeed == 0)
			rotatespeed = 1;
		CheckPlayerPrefs ();
	
	}
	void ColliderOf(){
		Collider coll = GetComponent<Collider> ();
		coll.enabled = false;
	}
	void SetPlayerPrefs(){
		PlayerPrefs.SetInt(MyName,1);
	}
	void CheckPlayerPrefs(){
		if (PlayerPrefs.HasKey(MyName)) {
			transform.parent.SendMessage("WheelRun",MyNum);
			WasStarted=true;
			MoveToMypos=true;
			ColliderOf();
		}
	} 
	void StartRotate(){
		rotate = true;
	}
	void WheelDraggingFalse(){
		Con.WheelDragging = false;
		Con.ElewatorWheel = null;
	}
	void Update () {
		// Within 0.12 units the wheel leaves the player's drag and glides the rest of the way
		// home.
		if (!correctposition && Vector3.Distance (My.position, MyPos) < 0.12) {
			MoveToMypos = true;
			Invoke ("WheelDraggingFalse", 0.3f);
			ColliderOf();
		}
		if (MoveToMypos) {
			My.position = Vector3.Lerp (My.position, MyPos, Time.deltaTime * 10);
		
			if (Vector3.Distance (My.position, MyPos) < 0.001) {
				transform.parent.SendMessage("WheelRun",MyNum);
				SetPlayerPrefs();
				MoveToMypos = false;
				correctposition = true;
				// WasStarted is set only on restore, so the sound marks live placements.
				if(MySound!=null && !WasStarted){
					MySound.Play();
				}
			}
		
		} else if (rotate) {
			transform.Rotate (0, 0, Time.deltaTime * 100 *rotatespeed);
		
		} else {
			Ray ray = new Ray (transform.position, Vector3.forward);
			RaycastHit hit;
			// With nothing behind it within 100 units, a dragged wheel is dropped back to its last
			// spot over the board.
			if (Physics.Raycast (ray, out hit, 100.0f)) {
				if (hit.transform.name == "GearsBack" || hit.transform.tag=="Wheels"){
						temppos = transform.localPosition;
				}
			} else {
					if (Con.WheelDragging && Con.ElewatorWheel.name == name) {
						Con.WheelDragging = false;
						Con.ElewatorWheel = null;
						transform.localPosition = temppos;
					}
			}
		}

		
	}
}
