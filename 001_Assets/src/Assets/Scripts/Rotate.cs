/*
 * Spins the object about one axis each frame, with X taking priority over Y and Y over Z. Speed
 * defaults to 200 degrees per second unless SpeedUp is set.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
	
	public bool XRotating;
	public bool YRotating;
	public bool ZRotating;
	
	public float speed;
	public bool SpeedUp;

	void Start () {
		if(!SpeedUp && speed == 0)
		{
		   speed = 200.0f;
		}
	}
	
	void Update () {
		if(SpeedUp)
		{
			// The speed rises by one per frame, so the ramp depends on frame rate, and it stops
			// once the speed passes 400.
			speed++;
			if(speed > 400.0f)
			{
				SpeedUp = false;
			}
		}
		if(XRotating)
		{
			transform.Rotate(Time.deltaTime * speed,0,0);
		}
		else if(YRotating)
		{
			transform.Rotate(0,Time.deltaTime * speed,0);
		}
		else if(ZRotating)
		{
			transform.Rotate(0,0,Time.deltaTime * speed);
		}
	}
}
