/*
 * Holds one event name set in the inspector and sends it to FlurryAndroid as a plain or timed
 * event; at start it checks that the name was filled in.
 */
using UnityEngine;

[System.Serializable]
public class FlurryEvent : MonoBehaviour {
	public string eventName = string.Empty;
	
	public virtual void Start() {

		var parent = transform.parent != null ? transform.parent.gameObject : null;
		var goName = string.Empty;
		if (parent != null) goName = parent.name + "/";
		goName += gameObject.name;
		
		if (eventName == string.Empty) Debug.LogError("eventName not entered in GO: " + goName);
		
	}
	
	public virtual void registerEvent() {
		Debug.Log("Event: " + eventName);
		FlurryAndroid.logEvent(eventName);
	}
	
	public virtual void startTimedEvent() {
		// Passing true starts a timed event, which stopTimedEvent ends by the same name.
		FlurryAndroid.logEvent(eventName, true);
	}
	
	public virtual void stopTimedEvent() {
		FlurryAndroid.endTimedEvent(eventName);
	}

}
