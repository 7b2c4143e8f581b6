/*
 * Plays the inherited flip animation on click only after OlderItemOnOff enables it; enabling also
 * plays it with false after 2.5 seconds.
 */
using UnityEngine;

public class elevator : FlipItem {
	public bool DoorsOpem;
	public bool OlderOpen;
	void Start () {
		MyAnim = GetComponent<Animation> ();
		MyName = name;
	}
	public void OlderItemOnOff(bool ONOFF){
		OlderOpen = ONOFF;
		Invoke("AnimOn",2.5f);
	}
	void AnimOn(){
		AnimationPlay (false);
	}
	public void OnClick1 (){
		
		if (OlderOpen) {
			if (ON) {
				AnimationPlay (true);
			} else {
				AnimationPlay (false);
			}
		}
	}
	
}
