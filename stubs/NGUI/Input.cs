// Stand-in for NGUI (Tasharen): button messages, drag and drop items, and UICamera's host entries that press them.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject go = (target != null) ? target : gameObject;
		go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIDragDropItem : MonoBehaviour
{
	protected virtual void OnDragDropStart() { }

	protected virtual void OnDragDropRelease(GameObject surface) { }

	// UICamera.DragDrop drives the protected steps from outside.
	internal void HostDragDrop(GameObject surface)
	{
		OnDragDropStart();
		OnDragDropRelease(surface);
	}
}

public class UICamera : MonoBehaviour
{
	// A tap on a widget, as NGUI's camera delivers it.
	public static void Click(GameObject go)
	{
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
	}

	// Drags item and drops it on surface.
	public static void DragDrop(GameObject item, GameObject surface)
	{
		item.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		UIDragDropItem drag = item.GetComponent<UIDragDropItem>();
		if (drag != null) drag.HostDragDrop(surface);
		item.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
	}
}
