using UnityEngine;
using System.Linq;

/// <summary>
/// Elevator floor button. A click blinks the light, then saves the target floor, subscene and
/// camera position to PlayerPrefs and loads SceneNum.
/// </summary>
public class ElevatorButtons : MonoBehaviour {

    bool ThirdFloorOpen = false; // default is closed
    public elevator Elev;
    public AnimationClip MyAnimation;
    public AudioSource MySound;
    public float DelayAudio;
    public int SceneNum;
    public string SubSceneName;
    public int CameraPosNum;
    public int MyFloorNum;
    public GameObject MyGreenLight, MyRedLight, MyRedFone, MyGrayFone;
    public GameObject ElevatorDoors;

    int CurentFloorNum; // get it from prefs
    bool RedLightActive, GreenLightActive;

    // Use this for initialization
    void Start() {
        // get the curent floor number from prefs
        CurentFloorNum = PlayerPrefs.HasKey("Floor") ? PlayerPrefs.GetInt("Floor") : 1;

        //check if 3rd floor is opened
        if (PlayerPrefs.HasKey("ThirdFloor"))
            ThirdFloorOpen = true;

        // set correct fone color for 3rd floor button - default is closed!
        if (MyFloorNum == 3) {
            if (ThirdFloorOpen) {
                MyGrayFone.SetActive(true);
                MyRedFone.SetActive(false);
            }
            else {
                MyRedFone.SetActive(true);
                MyGrayFone.SetActive(false);
            }
        }
    }

    void OnClick1() {
        // Read again on every click, because the ThirdFloor key can be set after Start has run.
        ThirdFloorOpen = PlayerPrefs.HasKey("ThirdFloor");
        // Floor 3 passes only once the ThirdFloor key exists. Other floors always pass.
        if (MyFloorNum != 3 || ThirdFloorOpen)
        {
            // check if not the same floor of the floor you are changing
            if (CurentFloorNum != MyFloorNum)
            {
                if (Elev.ON)
                    Elev.OnClick1();

                // play button sound
                if (MySound != null)
                    MySound.PlayDelayed(DelayAudio);

                // blinking green light
                InvokeRepeating("GreenLightOn", 0, 0.5f);

                //load level. use subscene name
                Invoke("StopBlinking", 2.5f);

                // This uses the same 2.5 s delay as StopBlinking. PlayerPrefs are written only
                // when it fires, so the stored floor stays unchanged until then.
                Invoke("LoadMyScene", 2.5f);
            }
        }
        // Blinking the red light if 3rd floor is closed
        if(MyFloorNum == 3 && !ThirdFloorOpen)
        {
            // Red blink for a closed third floor. StopBlinking cancels it after 1 s.
            InvokeRepeating("RedLightOn", 0, 0.5f);

            Invoke("StopBlinking", 1);
        }
    }

    void GreenLightOn()
    {
        if(MyRedLight.activeSelf)
            MyRedLight.SetActive(false);

        // Flips on every 0.5 s repeat (on, off, on) until it is cancelled. The red light is
        // switched off first.
        GreenLightActive = !GreenLightActive;

        MyGreenLight.SetActive(GreenLightActive);
    }

    void RedLightOn()
    {
        if (MyGreenLight.activeSelf)
            MyGreenLight.SetActive(false);

        RedLightActive = !RedLightActive;

        MyRedLight.SetActive(RedLightActive);
    }

    void StopBlinking()
    {
        CancelInvoke("RedLightOn");
        CancelInvoke("GreenLightOn");
    }

    void LoadMyScene()
    {
        // set prefs for load next scene
        PlayerPrefs.SetString("SubScene", SubSceneName);
        PlayerPrefs.SetInt("Floor", MyFloorNum);
        PlayerPrefs.SetInt("CameraPosition", CameraPosNum);

        Application.LoadLevel(SceneNum);
    }
}
