/*
 * Shows the localized reception message in the popup when the object is clicked.
 */
using UnityEngine;

public class SeyMessage : MonoBehaviour {
	public string MyMessage;
	
	void Start () {
	}
	
	void OnClick1()
	{
		GameObject.Find("PopupMessage").SendMessage("showMessage",I2.Loc.LocalizationManager.GetTermTranslation("MSG_RECEPTION"));	
	}
}
