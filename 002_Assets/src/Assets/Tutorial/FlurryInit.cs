/*
 * Starts the FlurryAndroid session with the Android key at scene start, and offers a method to log
 * any named event.
 */
using UnityEngine;

[System.Serializable]
public class FlurryInit : MonoBehaviour {
	
	public string ios_Key = string.Empty;
	public string android_Key = string.Empty;
	
	public virtual void Start() {
		
		FlurryAndroid.onStartSession(android_Key, false, false);

	}
	
	public virtual void registerEvent(string eventName) {
		Debug.Log("Event: " + eventName);
		FlurryAndroid.logEvent(eventName);
	}
}
