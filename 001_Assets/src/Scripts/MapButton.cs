/*
 * Relays press and click to the GUI object; a click opens the map and hides this button 0.3
 * seconds later.
 */
using UnityEngine;

public class MapButton : MonoBehaviour 
{

    void Start()
    {

    }

    void OnPress()
    {
        GameObject.Find("!_GUI").SendMessage("GUIPress");
    }

    void OnClick()
    {
        GameObject.Find("!_GUI").SendMessage("OpenMap");

        Invoke("OffMe", 0.3f);
    }

    void OffMe()
    {
        gameObject.SetActive(false);
    }
}
