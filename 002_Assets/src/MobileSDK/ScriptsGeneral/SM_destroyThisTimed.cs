using UnityEngine;

using System;

[Serializable]
public class SM_destroyThisTimed : MonoBehaviour {
	
	public float destroyTime = 5;
	
	public void Start () {
		// The object is removed destroyTime seconds after Start, which is 5 by default.
		Destroy(gameObject, destroyTime);
	}
	
	// Update is called once per frame

	public void Update () {
		
	}
}
