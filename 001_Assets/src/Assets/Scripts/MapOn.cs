/*
 * Activates Map on the MapOnOff message; nothing here deactivates it.
 */
using UnityEngine;

public class MapOn : MonoBehaviour {

    public GameObject Map;


    void Start()
    {
       
    }

    void MapOnOff() // message from guifunctions
	{
        Map.SetActive(true);
	}

    void Update()
    {

    }

}
