/*
 * Handles gestures in the corridor scene in the same way as the room controller. It adds swipe
 * navigation, where the current position and the camera's yaw pick the neighbouring camera
 * position. Start registers item names with SetStaticData and restores the saved camera position,
 * falling back to position 6. It also builds the hotspot name-to-index map used by taps.
 * SwipeChangeCameraPosition uses SelectPositionNumber to find the next index, then moves the
 * camera through Cam.ScalePlane and ScalingCamera, as ChachgeCameraPosition does for taps.
 * curentposnum and newposnum are shared by both paths and also decide which hotspot object is
 * hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControlsCorridor : MonoBehaviour {
    public string RoomName;
    public CameraMoveCorridor Cam;
    public Transform MenuCam;    
    public GameObject ScalingPlanes;    
    public Transform[] CameraPositions;
    public GameObject[] ScaleGameobjects;
    public GameObject[] MenuItems;    
    public Transform ShowItemPosition;
    public GameObject MainItemMenu;

    /// <summary>
    /// Unlike the room controller, this starts at 6 rather than -1. Both paths therefore assume a
    /// valid current index.
    /// </summary>
    public int curentposnum; //-1 = scene without start camera positions
    public int newposnum;

    private int dragFingerIndex;
    private GameObject CurentMenuItem;
    public bool GUIPressed = false;
    [HideInInspector]
    public bool MenuDragging = false;
    [HideInInspector]
    public bool Coding = false;
    private Vector3 MenuItemStartPosition;

    public GameObject CodingKeys;    
    public GameObject ActiveCodingButton;
    public GameObject ActiveMapButton;
    public GameObject Map;
    private string[] ItemNames;
    public AudioSource TakeItemAudio;

    Dictionary<string, int> CameraPosList = new Dictionary<string, int>();

	// Use this for initialization
	void Start () {
        GUIPressed = false;
        // Position 6 is used when no position was saved.
        curentposnum = 6; //START POSITION
        SetRoomsEventsName.RoomName = RoomName;
        ItemNames = new string[] { "FSKey1", "FSPassword5959", "FSTweezers", "FSKey2", "FSAccessCard", "CorridorKey", "AccessCard104", 
            "RecMagnet", "RecKey", "RecPassword9112", "FS104Key", "FS104Coins", "BarScrewdriver", "PubCardKey108", "FS108Wallet", "Fuse", 
            "FSMoney", "PRGoldCard", "MSC208Key", "MSCHook1", "ReceptionKey3", "MSC209Plunger", "MSC205Lockpick", "UnbrakoTool", "Glasses", "Emerald", 
            "BarMoney", "WineBottle", "Ruby", "MSC307Code5544", "MSC307Control", "MSC307Key", "Saffire","HelicopterKey" };
        SetStaticData.SetItemsName(ItemNames);
        SetStaticData.StartPlaceCurrentEvents();  

        SetStaticData.CheckHintPrefs();
        SetStaticData.EnableHints(true);
       
        // There is no range check here, so a saved index must exist in both CameraPositions and
        // ScaleGameobjects.
        int camerapos = (PlayerPrefs.HasKey("CameraPosition")) ? PlayerPrefs.GetInt("CameraPosition") : -1; //for start game
        print("cpos " + camerapos);
        if (camerapos != -1) {            
            Cam.MainCamera.localPosition = CameraPositions[camerapos].position;
            Cam.MainCamera.rotation = CameraPositions[camerapos].rotation;
			// Here the saved rotation is also copied onto Cam.Pivot.
			Cam.Pivot.rotation = CameraPositions[camerapos].rotation;
            curentposnum = camerapos;            
            ScaleGameobjects[camerapos].SetActive(false);
            SetStaticData.SetCameraPos(camerapos);
        }

        for (int i = 0; i < ScaleGameobjects.Length; i++) {
            // Later objects with the same name overwrite earlier ones in the map.
            CameraPosList[ScaleGameobjects[i].transform.name] = i; //Copying keys from gameobjects
        }
      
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
                    Vector3 bpos = e.Selection.transform.position;                   
                    bpos.z -= 1f;
                    ActiveCodingButton.transform.position = bpos;
                    ActiveCodingButton.SetActive(true);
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

    /// <summary>
    /// GUIPressed is not cleared here. It stays set until OnTapMain resets it at its end, so that
    /// tap is ignored for scene actions.
    /// </summary>
    void OnFingerUpGUI(FingerUpEvent e) {
        if (ActiveCodingButton != null) {
            if (ActiveCodingButton.activeSelf) {
                ActiveCodingButton.SetActive(false);
            }
        }
        if (ActiveMapButton.activeSelf) {
            ActiveMapButton.SetActive(false);
        }         
    }

    void OnTapGUI(TapGesture gesture)
    {
        if (gesture.Selection != null) {                       
            string GuiTag = gesture.Selection.tag;
            string nameOfClick = gesture.Selection.name;
		// The name switch runs before the tag switch, and both can act on the same tap.
		switch (nameOfClick) { //Need some second variable for not freezing
           case "ExitMapButton":                
			   Invoke("MapOnOff",0.5f);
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

            // Tapping an object tagged MainItemsMenu opens the item menu on MainItemMenu.
            case "MainItemsMenu" :
                MainItemMenu.SendMessage("OnOpen");
                break;

            case "ExitMapButton":
                Invoke("MapOnOff", 0.5f);
                break;
                   
               
            }            
        }
    }
    //--------------------------------------------------------------

    void OnTapMain(TapGesture gesture) {       
        if (gesture.Selection != null && GUIPressed == false) {           
            string TagName = gesture.Selection.tag;
            string nameOfClick = gesture.Selection.name;            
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
        // The flag is reset after every scene tap, so a GUI press blocks only the tap that goes
        // with it.
        GUIPressed = false;
    }

    /// <summary>
    /// Expects newposnum to be set beforehand by TryGetValue. It hides the target hotspot, shows
    /// the previous one again and records the new index both here and in SetStaticData.
    /// </summary>
    public void ChachgeCameraPosition(bool rotate) {        
        Cam.ScalePlane = CameraPositions[newposnum]; //Calls camera scale function        
        ScaleGameobjects[newposnum].SetActive(false);    
        if (curentposnum != -1) { 
            ScaleGameobjects[curentposnum].SetActive(true);
        }
        curentposnum = newposnum;        
        SetStaticData.SetCameraPos(newposnum);
        Cam.ScalingCamera = true;       
        if (rotate) { //Rotating camera after scale end Scale cam function
            Cam.Rotating = true;
        } else {
            Cam.Rotating = false;
        }
    }

    void OpenMap() {
        Invoke("MapOnOff", 0.5f);
    }

    public void MapOnOff() {
        Map.SetActive(!Map.activeSelf);
        MenuDragging = !MenuDragging;
    }

    /// <summary>
    /// Does nothing when SelectPositionNumber returns -1, that is, when no neighbour matches the
    /// yaw. Unlike a tap, it leaves Cam.Rotating unchanged.
    /// </summary>
    public void SwipeChangeCameraPosition(float YRot, bool forward) {
        int posnum = SelectPositionNumber(YRot, forward);
        if (posnum > -1) {
            newposnum = posnum;            
            SetStaticData.SetCameraPos(posnum);
            print("SetNewPos " + posnum);
            // The old hotspot is shown again before curentposnum is replaced, so the object shown
            // is the one being left.
            ScaleGameobjects[curentposnum].SetActive(true);
            curentposnum = newposnum;
            ScaleGameobjects[newposnum].SetActive(false);
            Cam.ScalePlane = CameraPositions[newposnum];
            Cam.ScalingCamera = true;
        }
    }

    //Only for rotating camera
    int SelectPositionNumber (float camrot, bool forward) {
        // Compares camrot with degree bands between 0 and 360 for the current position, and
        // returns the neighbouring index or -1. The if-chains run one after another, so a later
        // match overrides an earlier one. All bounds are strict, so a yaw of exactly 45, 135, 225
        // or 315 degrees often matches nothing. For example, at position 0 going forward, 315
        // gives -1.
        int posnum = -1;
        if (forward) {

            // Along the runs 14–20 and 5–11, the index steps up by one when the yaw is in the
            // given band. For example, position 20 at 90 degrees gives 21, which wraps to 0.
            if (((curentposnum > 13 && curentposnum < 21) && (camrot < 135 && camrot > 45)) ||
                ((curentposnum <12 && curentposnum > 4) && (camrot < 315 && camrot > 225))) {
                posnum = curentposnum + 1;
                if (posnum == 21) posnum = 0;
            } else if (curentposnum == 0) {
                if (camrot > 315 || camrot < 50) {
                    posnum = 1;
                } else if (camrot > 225 && camrot < 315) {
                    posnum = 20;
                } else if (((curentposnum > 5) && (curentposnum < 13)) && (camrot > 45 && camrot < 135)) {
                    posnum = curentposnum - 1;
                }
            }
            // Positions 5, 12 and 13 go on when facing between 135 and 225 degrees. Position 5
            // goes to 1, and 12 or 13 go to the next index.
            if (curentposnum == 5) {
                if (camrot > 135 && camrot < 225) {
                    posnum = 1;
                }
            } else if (curentposnum == 12 || curentposnum == 13) {
                if (camrot > 135 && camrot < 225) {
                    posnum = curentposnum + 1;
                }
            }
            // This chain can overwrite the first one. For example, position 15 at 270 degrees
            // gives 14 here.
            if ((curentposnum > 14) && (camrot > 225 && camrot < 315)) {
                posnum = curentposnum - 1;
            }else if (curentposnum == 1) {
                if (camrot > 45 && camrot < 135) {
                    posnum = 3;
                } else if ((camrot < 45 || camrot > 315)) {
                    posnum = 5;
                } else if (camrot > 135 && camrot < 225) {
                    posnum = 0;
                }
            }
            // Positions 6–12 facing 45–135 degrees step down by one. Positions 13 and 14 step down
            // when facing above 325 or below 45 degrees.
            if (((curentposnum > 5) && (curentposnum < 13)) && (camrot > 45 && camrot < 135)) {
                posnum = curentposnum - 1;
            } else if (curentposnum == 14 || curentposnum == 13) {
                if ((camrot > 325) || (camrot < 45)) {
                    posnum = curentposnum - 1;
                } 
            }else if (curentposnum == 3) {
                // Positions 2, 3 and 4 are linked to each other and to 1 by yaw band. For example,
                // position 3 at 200 degrees goes to 2.
                if (camrot > 315) {
                    posnum = 4;
                } else if (camrot < 315 && camrot > 225) {
                    posnum = 1;
                } else if (camrot < 225 && camrot > 170) {
                    posnum = 2;
                }
            }else if (curentposnum == 2) {
                if (camrot > 315 || camrot < 25) {
                    posnum = 4;
                } else if (camrot < 315 && camrot > 270) {
                    posnum = 1;
                } else if (camrot > 25 && camrot < 90) {
                    posnum = 3;
                }
            } else if (curentposnum == 4 ) {
                if (camrot < 270 && camrot > 225) {
                    posnum = 1;
                }
                if (camrot < 225 && camrot > 185) {
                    posnum = 2;
                }
                if (camrot < 185 && camrot > 90) {
                    posnum = 3;
                }
            }
        } else { //Backward
            // Going backward reverses the runs. Positions 15–20 at 45–135 degrees, or 6–12 at
            // 225–315 degrees, step down by one.
            if (((curentposnum >14 && curentposnum <21) && (camrot < 135 && camrot > 45)) ||
                ((curentposnum < 13 && curentposnum > 5) && (camrot < 315 && camrot > 225))) {
                posnum = curentposnum - 1;
            } else if (curentposnum == 0) {
                if (camrot < 135 && camrot > 45) {
                    posnum = 20;
                }
                if (camrot < 225 && camrot > 135) {
                    posnum = 1;
                }
            }else if (curentposnum == 1) {
                if (camrot > 135 && camrot < 225) {
                    posnum = 5;
                } else if((camrot < 45 || camrot > 315)) {
                    posnum = 0;
                }
            } else if (((curentposnum >4) && (curentposnum < 12)) && (camrot > 45 && camrot < 135)) {
                posnum = curentposnum + 1;
            }
            // This second backward chain also overrides earlier results. For example, position 15
            // at 270 degrees gives 16.
            if (((curentposnum > 13) && (curentposnum < 20)) && (camrot < 315 && camrot > 225)) {
                posnum = curentposnum + 1;
            } else if ((curentposnum == 12 || curentposnum == 13) && (camrot < 45 || camrot > 315)) {
                posnum = curentposnum + 1;
            } else if (curentposnum == 5 && (camrot < 45 || camrot > 315)) {
                posnum = 1;
            } else if ((curentposnum == 14 || curentposnum == 13) && (camrot > 135 && camrot < 225)) {
                posnum = curentposnum - 1;
            }else if (curentposnum == 20) {
                if (camrot < 315 && camrot > 225) {
                    posnum = 0;
                }
            }  
        }
        // Position 21 always leads to 14, whatever the yaw or direction.
        if (curentposnum == 21) {
            posnum = 14;
        }
        return posnum;
    }

    void StopDragging() {
        MenuDragging = false;
    }

    //----------------------------------NGUI------------------------------
    //Controll buttons functions
    public void NGUI_MapButtonPressed() {
        OpenMap();
    }

    public void NGUI_HintButtonPressed() {
        // MinItemInUse(0) indexes ItemNames directly, so any value other than -1 must be in range.
        // The listed indices go to HintException instead.
        if (SetStaticData.MinItemInUse(0) != -1) { //Use item in hand
            if (SetStaticData.MinItemInUse(0) != 16  && SetStaticData.MinItemInUse(0) != 11 && SetStaticData.MinItemInUse(0) != 15 && SetStaticData.MinItemInUse(0) != 9 &&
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
