/*
 * Routes touch and tap gestures in a room scene to camera moves, item and event objects, the code
 * keypad, the map and hint requests. Start registers the room's item names with SetStaticData,
 * restores the saved camera position from PlayerPrefs and maps each scale hotspot's name to its
 * index. Taps on scene objects go through OnTapMain, which can be limited by a tutorial step. Taps
 * on GUI objects go through OnTapGUI, which forwards keypad presses to CodingKeys by SendMessage.
 * The flags GUIPressed, Coding and MenuDragging are shared between the finger handlers and decide
 * which of them acts.
 */
using UnityEngine;
using System.Collections.Generic;

public class Controls : MonoBehaviour {
    public string RoomName;
    public CameraMoving Cam;
    public Transform MenuCam;    
    public GameObject ScalingPlanes;
    public GameObject Events;

    public Transform[] CameraPositions;
    public GameObject[] ScaleGameobjects;       
    public Transform ShowItemPosition;

    /// <summary>
    /// Holds the index of the hotspot the camera sits at. That hotspot's object is hidden while the
    /// camera is there.
    /// </summary>
    private int curentposnum; //-1 = scene without start camera positions         
    private int newposnum;

    private int dragFingerIndex;
    private GameObject CurentMenuItem;
    public bool GUIPressed = false;
    [HideInInspector]
    public bool MenuDragging = false;
    [HideInInspector]
    public bool Coding = false;

    //For Wheel
    [HideInInspector]
    public bool WheelDragging = false;
    [HideInInspector]
    public Transform ElewatorWheel;
    private Vector3 MenuItemStartPosition;

    public GameObject CodingKeys;    
    public GameObject ActiveCodingButton;
    public GameObject ActiveMapButton;
    public GameObject AnswerReceiver;
    public GameObject Map;

    public string[] ItemNames;
    public AudioSource TakeItemAudio;

    /// <summary>
    /// Maps a ScaleGameobjects name to its index, so a tapped hotspot's name gives the target index
    /// in CameraPositions. The two arrays are therefore indexed in parallel.
    /// </summary>
    Dictionary<string, int> CameraPosList = new Dictionary<string, int>();
	/// <summary>
	/// The tutorial step. At -1 no tutorial is running and every tap is allowed; it is set by name
	/// through setTut.
	/// </summary>
	public int tut=-1;

	// Use this for initialization
    void Start() {
        GUIPressed = false;
        SetRoomsEventsName.RoomName = RoomName;
        ItemNames = new string[] { "FSKey1", "FSPassword5959", "FSTweezers", "FSKey2", "FSAccessCard", "CorridorKey", "AccessCard104", 
            "RecMagnet", "RecKey", "RecPassword9112", "FS104Key", "FS104Coins", "BarScrewdriver", "PubCardKey108", "FS108Wallet", "Fuse", 
            "FSMoney", "PRGoldCard", "MSC208Key", "MSCHook1", "ReceptionKey3", "MSC209Plunger", "MSC205Lockpick", "UnbrakoTool", "Glasses", "Emerald", 
            "BarMoney", "WineBottle", "Ruby", "MSC307Code5544", "MSC307Control", "MSC307Key", "Saffire","HelicopterKey" };
        SetStaticData.SetItemsName(ItemNames);
        SetStaticData.StartPlaceCurrentEvents(); 

        SetStaticData.CheckHintPrefs();        
        SetStaticData.EnableHints(true);

        curentposnum = -1;
        
        // With no saved value the camera stays where the scene put it, and curentposnum stays -1.
        int camerapos = (PlayerPrefs.HasKey("CameraPosition")) ? PlayerPrefs.GetInt("CameraPosition") : -1; //for start game
        if (camerapos != -1) {
            // A saved index past the end of CameraPositions falls back to position 0. For example,
            // a saved 9 with 5 positions becomes 0.
            if (camerapos > (CameraPositions.Length - 1)) camerapos = 0;
            Cam.MainCamera.localPosition = CameraPositions[camerapos].position;
            Cam.MainCamera.rotation = CameraPositions[camerapos].rotation;
            Cam.Tmp.transform.rotation = CameraPositions[camerapos].rotation;
            curentposnum = camerapos;            
            // Hides the hotspot the camera now stands on so it can't be tapped again.
            ScaleGameobjects[camerapos].gameObject.SetActive(false);
            SetStaticData.SetCameraPos(camerapos);
        }

        // Later objects with the same name overwrite earlier ones, so the last index wins.
        for (int i = 0; i < ScaleGameobjects.Length; i++) {
            CameraPosList[ScaleGameobjects[i].transform.name] = i;
        }
    
    }

    //fingers normal functions========================================
    void OnFingerDownMain(FingerDownEvent e) {
        // Touching a wheel object opens the code keypad and sets Coding. While Coding is set,
        // OnTapMain ignores normal scene taps.
        if (e.Selection != null && e.Selection.tag == "Wheels") {
            WheelDragging = true;
            CodingKeys.SetActive(true);
            Coding = true;
            ElewatorWheel = e.Selection.transform;
        } 
    }

    void OnFingerUpMain(FingerUpEvent e) {
        if (WheelDragging) 
        {
            // Clearing WheelDragging only after 0.6 s keeps it true for any handler that runs just
            // after the finger lifts.
            Invoke("WheelDraggingFalse", 0.6f);
        }
        GUIPressed = false;
    }

    void WheelDraggingFalse( ) {
        WheelDragging = false;
    }
    //----------------------------GUI
    public void GUIPress() { // heck for new system
        GUIPressed = true;
    }

    void OnFingerDownGUI(FingerDownEvent e) {
        if (e.Selection != null) {
            GUIPressed = true;
            switch (e.Selection.tag) {
                case "MenuItems":
                    CurentMenuItem = e.Selection;
                    MenuDragging = true;
                    dragFingerIndex = e.Finger.Index;
                    MenuItemStartPosition = CurentMenuItem.transform.position;                    
                    break;

                case "Numbers":
                case "NotNumbers":
                case "MessageButton":
			        // The pressed-button highlight is moved one unit closer on z so it draws over
			        // the button it marks.
			        Vector3 bpos = e.Selection.transform.position;                   
			         bpos.z -= 1f;
			        ActiveCodingButton.transform.position=bpos;
			        ActiveCodingButton.SetActive (true);
			        break;

                case "MapButton":
                    Vector3 mpos = e.Selection.transform.position;
                    mpos.z -= 1f;
                    ActiveMapButton.transform.position = mpos;
                    ActiveMapButton.SetActive(true);
                    break;
            }
        }
    }

    void OnFingerUpGUI(FingerUpEvent e) {
        if (ActiveCodingButton != null) {
            if (ActiveCodingButton.activeSelf) {
                ActiveCodingButton.SetActive(false);
            }
        }
        if (ActiveMapButton.activeSelf) {
            ActiveMapButton.SetActive(false);
        }
        GUIPressed = false;
    }

    void OnTapGUI(TapGesture gesture) {
        if (gesture.Selection != null) {
            string GuiTag = gesture.Selection.tag;                     
            string nameOfClick = gesture.Selection.name;
		    // The object's name is checked first and its tag second. One tap can therefore trigger
		    // both a name action and a tag action.
		    switch (nameOfClick) { //Need some second variable for not freezing
                case "ExitMapButton":                
			       Invoke("MapOnOff", 0.5f);
                  break;

                case "MainMenuButton":              
                    Application.LoadLevel("StartScene");
                    break;
		    }

            switch (GuiTag) {
                case "Numbers":
                    CodingKeys.SendMessage("OnClickNumbers", nameOfClick);
                    break;

                case "NotNumbers":
                   CodingKeys.SendMessage("OnClickButtons", nameOfClick);
                    break;
                case "MessageButton":               
                
				    // The keypad closes after 0.5 s either way. Without an AnswerReceiver nothing
				    // else clears Coding, so it is cleared here.
				    Invoke("CodingKeyOff", 0.5f);
				    if(AnswerReceiver!=null){
                        AnswerReceiver.SendMessage("YesNoAnswer",nameOfClick);
				    } else {
                     	Coding = false;
				    }
                break;
        }
       }            
    }


	void setTut(int id){
	tut=id;
	}
    //--------------------------------------------------------------

    void OnTapMain(TapGesture gesture) {       
		bool tapAllowed=false;
		// During the tutorial only the objects listed for the current step pass. For example, at
		// step 1 only ScaleTV is accepted. At steps 7 and 8 both FSPassword5959 and
		// ScaleBadDrawersR are accepted.
		if(tut>-1){
			if(gesture.Selection!=null && !GUIPressed){
				Debug.Log ("Clicked: "+gesture.Selection.name);
				if(tut==1 && gesture.Selection.name=="ScaleTV"){
					tapAllowed=true;
				}
				if(tut==2 || tut==3){
					if(gesture.Selection.name=="FSKey1"){
						tapAllowed=true;
					}
				}
				 if(tut==5 && gesture.Selection.name=="ScaleBadDrawersR"){
				     tapAllowed=true;
				 }
				if(tut==7 || tut==8){
					if(gesture.Selection.name=="FSPassword5959" || gesture.Selection.name=="ScaleBadDrawersR"){
						tapAllowed=true;
					}
				}
			}
		}else{
			tapAllowed=true;
		}
		if(tapAllowed){
        if (gesture.Selection != null && GUIPressed == false) {           
            string TagName = gesture.Selection.tag;
            string nameOfClick = gesture.Selection.name;

            // Scene taps act only when neither the keypad nor the map or menu drag is active.
            if (!Coding && !MenuDragging) {             
                switch (TagName) {                               
                    case "Scale":
                        if (CameraPosList.TryGetValue(nameOfClick, out newposnum)) {
                            ChachgeCameraPosition(true);
                        }
                        break;                               
                    case "Move":
                        if (CameraPosList.TryGetValue(nameOfClick, out newposnum)) {
                            ChachgeCameraPosition(false);
                        }
                        break;

                    case "Events":
                        gesture.Selection.SendMessage("OnClick1");;
                        break;

                    case "Locked":               
                        gesture.Selection.SendMessage("OnClick1");
                        break;

                    case "Items":
                        gesture.Selection.SendMessage("OnClick1", ShowItemPosition);
                        break;

                    case "Code":
                        gesture.Selection.SendMessage("OnClick1");
                        break;                   
                }           
            } else if(Coding) {
                if (TagName == "Items") {
                    gesture.Selection.SendMessage("OnTake");
                }
            }                             
        }
        GUIPressed = false;
        }
    }

    /// <summary>
    /// Expects newposnum to have been set beforehand, as the TryGetValue calls in OnTapMain do.
    /// Example: the camera is at 2 and hotspot 5 is tapped. Hotspot 5 is hidden, hotspot 2 is shown
    /// again and curentposnum becomes 5. The -1 check skips re-showing when no position was
    /// current.
    /// </summary>
    public void ChachgeCameraPosition(bool rotate) {        
        Cam.ScalePlane = CameraPositions[newposnum];         
        ScaleGameobjects[newposnum].SetActive(false);        
        if (curentposnum != -1) {
            ScaleGameobjects[curentposnum].SetActive(true);
        }
        curentposnum = newposnum;          
        SetStaticData.SetCameraPos(newposnum);
        // The camera is only given a target and flags here; the movement itself is left to
        // CameraMoving.
        Cam.ScalingCamera = true;
        if (rotate) {
            Cam.Rotating = true;
        } else {
            Cam.Rotating = false;
        }

    }

    void OpenMap() {
		Invoke("MapOnOff", 0.5f);        
    }

    /// <summary>
    /// The map and MenuDragging are toggled together, so an open map blocks scene taps. Two calls
    /// in a row return both to their starting state, and StopDragging forces MenuDragging back to
    /// false.
    /// </summary>
    void MapOnOff() {
        Map.SetActive(!Map.activeSelf);
        MenuDragging = !MenuDragging;
    }

    void StopDragging() {
        MenuDragging = false;
    }

    void CodingKeyOff() {
        CodingKeys.SetActive(false);
    }

    //----------------------------------NGUI------------------------------
    //Controll buttons functions
    public void NGUI_MapButtonPressed() {
        OpenMap();
    }

    public void NGUI_HintButtonPressed() {
        print("!!!!!!SetStaticData.MinItemInUse (0) " + SetStaticData.MinItemInUse(0));
        // MinItemInUse(0) is used as an index into ItemNames, so any value other than -1 must be
        // in range. For example, a value of 2 asks for hint "FSTweezersUse". The listed indices go
        // to HintException instead of a name-based hint.
        if (SetStaticData.MinItemInUse(0) != -1) { //Use item in hand
            if (SetStaticData.MinItemInUse(0) != 16 && SetStaticData.MinItemInUse(0) != 11 && SetStaticData.MinItemInUse(0) != 15 && SetStaticData.MinItemInUse(0) != 9 &&
                 SetStaticData.MinItemInUse(0) != 22 && SetStaticData.MinItemInUse(0) != 23 && SetStaticData.MinItemInUse(0) != 20) {
                 GameObject.Find("Panel-Map").SendMessage("showHint", ItemNames[SetStaticData.MinItemInUse(0)] + "Use");                
            } else {
                SetStaticData.HintException();
            }
        } else if (!SetStaticData.ItemUsed[0]) { //Start game
            GameObject.Find("Panel-Map").SendMessage("showHint", ItemNames[0]);
        } else if (SetStaticData.CheckMissedUsedItems() < ItemNames.Length) { //Game not finished
            GameObject.Find("Panel-Map").SendMessage("showHint", ItemNames[SetStaticData.CheckMissedUsedItems()]);
        }

 
    }
}
