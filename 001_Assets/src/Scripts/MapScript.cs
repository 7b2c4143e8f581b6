using UnityEngine;
using System.Linq;

public class MapScript : MonoBehaviour {

	public GameObject[] Floor; // the floor obj
	int FloorNum;
	public int PosNum, LevNum, RoomNum;
	
	public Transform[] MapPositions;
	public Transform[] ItemPositions, EventPositions;
	public Transform MeInMap;
	[HideInInspector]
	public string[] ItemNames; // items n the room for spawn in map - imported from rooms event manager
	
    public GameObject ItemPref, EventPref, DiscoHint, Room108Hint;
	
	bool[] ItemInUse;

	// Use this for initialization
	void Start () {
        CheckHintPrefs();
        SetCurrentFloor();
    }

    void CheckHintPrefs()
    {
        if (PlayerPrefs.HasKey("HintEnable"))
        {
            int tempHintEnable = PlayerPrefs.GetInt("HintEnable");
            bool enableHints = tempHintEnable == 1 ? true : false;

            // Only a stored 1 enables hints. Any other value disables them.
            SetStaticData.EnableHints(enableHints);
        }
        else
            SetStaticData.HintEnable = false;
    }

    void OnEnable()
    {
        // Runs each time the map is shown, so the marker follows scene changes.
        SetMyPositionOnMap();
        SetCurrentFloor();
    }

    public void SetMyPositionOnMap()
    {

        LevNum = Application.loadedLevel;

        // TryParse leaves RoomNum at 0 when the room name is not a number.
        int.TryParse(SetRoomsEventsName.RoomName, out RoomNum);
        if (LevNum == 1)
        {
            // Set my position on the map according to the current position
            PosNum = SetStaticData.GetCameraPos();

        }
        else if (LevNum == 2)
        {
			// Rooms other than 100, 104 and 108 keep the previous PosNum.
			if(RoomNum == 100)
            PosNum = 26;
            else if(RoomNum == 104)
            PosNum = 27;
			else if(RoomNum == 108)
            PosNum = 28;	
        }
        else if (LevNum == 9)
		{
			// Example: room 201 gives 201 - 172 = 29, and room 301 gives 301 - 263 = 38.
			if(RoomNum < 300)
            PosNum = RoomNum - 172; //list starts befor 200 rooms nubers
			else
			PosNum = RoomNum - 263; //in list after 200 room number
		}
        else // other game levels
        {
            // Example: level 5 gives 27.
            PosNum = LevNum + 22; //number after rooms. 27,28,....35
        }

        // PosNum must be a valid index into MapPositions.
        MeInMap.position = MapPositions[PosNum].position;
    }

    void SetCurrentFloor()
    {
        // A floor is picked only when none of the first three is active. Floor needs three
        // entries, and the stored floor must be 1 to 3.
        if (!Floor[0].activeSelf && !Floor[1].activeSelf && !Floor[2].activeSelf)
        {
            // set the current floor and hints
            FloorNum = !PlayerPrefs.HasKey("Floor") ? 1 : PlayerPrefs.GetInt("Floor"); // get the floor number of the game

            Floor[FloorNum - 1].SetActive(true);
        } 
    }

	string PrefsName(string name)
	{
	string PrefsName = "Item_" + name + "Used";
		
	return PrefsName;
	}
	

	
	void PlaceCurrentItems()
	{
		
	}
	
	void StartPlaceCurrentEvents()
	{
		int countUsed = 0, countInUse = 0;
		
		for (int i = 0; i < ItemNames.Length; i++)
		 {
		 	string perfsName = PrefsName(ItemNames[i]);
		 	
		 	
		 	if (PlayerPrefs.HasKey(perfsName))
		 	{
		 	 	// read the key from prefs
		 	 	int tempVal = PlayerPrefs.GetInt(perfsName);
		 	 		
		 	 	// 0 marks an item in use and 1 marks it used. Other values are skipped. Index i
		 	 	// must match the SetStaticData arrays.
		 	 	if(tempVal == 0)
		 	 	{
		 	 		// found item in use
		 	 		SetStaticData.ItemInUse[i] = true;
						
						countInUse++;
		 	 	}
		 	 	else if (tempVal == 1)
		 	 	{
		 	 		// found item used
		 	 		SetStaticData.ItemUsed[i] = true; // found in prefs
						
						countUsed++;
		 	 	}

		 	 }
		 }

		if(countUsed == 0 && countInUse == 0)
		{}
	}
}
