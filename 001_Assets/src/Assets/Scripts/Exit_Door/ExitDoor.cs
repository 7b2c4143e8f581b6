using UnityEngine;
using System.Linq;

/// <summary>
/// Exit door with a card reader. When UNLOCKED, opening it moves the main camera toward
/// CameraEndPosition and loads MySceneNumber after LoadNextLevelDelay.
/// </summary>
public class ExitDoor : MonoBehaviour {

	public Controls Con; // Just a checker if opened from inside control
	public ControlsCorridor Corr;
	public int MySceneNumber;
    public int NextSceneCameraPosition; // Base on this position there are differrent positions inside scene - controls
	public string NextSubSceneName;
    public GameObject RedCardReader, GreenCardReader; // Diferrent colors card readers
	public AnimationClip OpenAnimation, CloseAnimation;
	public AudioSource MyOpenSound; //opened by interactive scripts
	public float OpenSoundDelay; // opened by interactive scripts
	public float UnlockDelay; // opened by needed key
    public float GoOutDelay; // Wait before move the camera to EndPosition for load next scene
	public float LoadNextLevelDelay; // time for fading out from camera move till next level loading
	public AudioSource MyUnlockSound;
	public AudioSource LockedSound;
	string MyName;
    public float BlinkingDelay;
    public float BlinkingTime;
    public  float CameraGoOutSpeed;
    public float CameraRotateGoingOutSpeed;
	bool ON;
	public bool UNLOCKED;
    bool MovingCamera; // Camera moving before onscene load
    bool rotating;
    public Transform CameraEndPosition; // Final camera position before scene load - (fade out time?)
    public Transform CameraEndPosition2; // Final final camera position from antother camera rotation axis - (camera rotation sets before move?)
    Transform MainCamera;
    GameObject CurentColor;
    Animation MyAnim;


	// Use this for initialization
	void Start () {
        // Camera.main must exist at Start. Update moves this transform.
        MainCamera = Camera.main.transform;

        //set this objects animation
		MyAnim = GetComponent<Animation>();

		//set this objects name
		MyName = name + SetRoomsEventsName.RoomName;
       
		// Check lock status from prefs
		CheckMyLockStatus();

		//set color green or red
		ChangeColor();


		// Add blinking delay if not set
		if(BlinkingDelay == 0)
			BlinkingDelay = 0.2f;
		// Add blinking time if not set
		if(BlinkingTime == 0)
			BlinkingTime = 2.5f;
		// Add delay if not set
		if(GoOutDelay == 0)
			GoOutDelay = 0.7f;
		// Add load next level delay if not set
		if(LoadNextLevelDelay == 0)
			LoadNextLevelDelay = 3f;
		// Add camera go out speed if not set
		if(CameraGoOutSpeed == 0)
			CameraGoOutSpeed = 1f;
		// Add camera rotate speed if not set
		if(CameraRotateGoingOutSpeed == 0)
			CameraRotateGoingOutSpeed = 2f;
	}

    void SetNextLevelCameraPosition()
    {
        int newCameraPosNum = 0;

        // Zero means no position was set, so -1 is stored instead.
        if (NextSceneCameraPosition != 0)//only when change scene
            newCameraPosNum = NextSceneCameraPosition;
        else
            newCameraPosNum = -1;

		PlayerPrefs.SetInt("CameraPosition", newCameraPosNum);
	}

	void SetNextSubSceneName()
	{
		// set subscene     
		if (NextSubSceneName != string.Empty)
            PlayerPrefs.SetString("SubScene", NextSubSceneName); // subscene name

		// The scene number is always written, even when an empty subscene name leaves SubScene
		// unchanged.
		PlayerPrefs.SetInt("Scene", MySceneNumber);         // scane num  - just to avoid problems
	}

	void OnClick1 () {

		// A locked door only plays LockedSound and blinks. No prefs are written and no animation
		// runs.
		if(UNLOCKED)
		{
			//animate door
			if(ON)
				AnimationPlay(true);
			else
				AnimationPlay(false);


			// SET next scene camera position
			SetNextLevelCameraPosition();

			// set subscene
			SetNextSubSceneName();

            // blinking
            if (!IsInvoking("Blinking"))
            {
                // The IsInvoking guard stops repeated clicks from starting a second blink loop and
                // an extra StopBlinking.
                InvokeRepeating("Blinking", 0, BlinkingDelay);
                Invoke("StopBlinking", BlinkingTime);
            }

			// Play open sound
			if(MyOpenSound != null)
				MyOpenSound.PlayDelayed(OpenSoundDelay);

		}
		else
		{
			// Play locekd sound
			if(LockedSound != null)
				LockedSound.Play();

            if (!IsInvoking("Blinking"))
            {
                InvokeRepeating("Blinking", 0, BlinkingDelay);
                Invoke("StopBlinking", BlinkingTime);
            }
        }
	}

	void ChangeColor()
	{
		// if you change card - off the old one
		if(CurentColor != null)
			CurentColor.SetActive(false);

		// if you are unlocked the door - set green color
		if(UNLOCKED && GreenCardReader != null)
			CurentColor = GreenCardReader;
		else if(!UNLOCKED && RedCardReader != null)
			CurentColor = RedCardReader;



		// set the current color 
		if(CurentColor != null)
			CurentColor.SetActive(true);
	}

	void OnOpen(string name)
	{
		//set prefs for opened lock
		string NName = MyName + "LOCK";
		// This is the same key that CheckMyLockStatus reads, so the door stays unlocked after a
		// reload.
		PlayerPrefs.SetInt(NName, 1);

		// make this name short to search in arrays
		string Key = name.Substring(5);

		// Key is the sent name without its first five characters. A name shorter than five
		// characters throws ArgumentOutOfRangeException.
		print(Key + " is market as used");
		// set the InUse found key item - false and now used
		SetStaticData.SetInUse(Key, false);
		SetStaticData.SetUsed(Key, true);


		// play unlock sound
		if(MyUnlockSound != null)
			MyUnlockSound.Play();

		// Set before ChangeColor so the green reader is picked.
		UNLOCKED = true;

		//set color green or red
		ChangeColor();

		// SET next scene camera position
		SetNextLevelCameraPosition();	 

		//set subscene 
		SetNextSubSceneName();

        // blinking
        if (!IsInvoking("Blinking")) // if wasted time to open
        {
            InvokeRepeating("Blinking", 0, BlinkingDelay);
            Invoke("StopBlinking", BlinkingTime);
        }

		// play animation after delay
		Invoke("DelayAnim", UnlockDelay);
	}

	void CheckMyLockStatus()
	{
		//set prefs for opened lock
		string NName = MyName + "LOCK";

		if(PlayerPrefs.HasKey(NName))
		{
            // This only ever sets true. Without the key, the inspector value stays.
            UNLOCKED = true;
		}
	}

	void DelayAnim(){
		// play open sound
		if(MyOpenSound != null)
			MyOpenSound.PlayDelayed(OpenSoundDelay);

		// false means open. That branch schedules the camera move and the scene load.
		AnimationPlay(false);
	}

	 
	void AnimationPlay(bool ONOFF){
        // Clicks are ignored while a clip is still playing.
        if (!MyAnim.isPlaying)
        {
            // true closes the door (it is ON). Both branches need a Collider on this object and
            // disable it.
            if (ONOFF)
            {
                // Door closes
                Collider MyCollider = GetComponent<Collider>();
                MyCollider.enabled = false;

                ON = false;

                if (CloseAnimation != null)
                {
                    MyAnim.AddClip(CloseAnimation, "close");
                    MyAnim.Play("close");
                }
            }
            else
            {
                // Door opens
                Collider MyCollider = GetComponent<Collider>();
                // Control is handed off to Con when it is assigned, otherwise to Corr, which must
                // then be set.
                MyCollider.enabled = false;

                // set current control camera disable
                if (Con != null)
					Con.Coding = true;
                else
                    Corr.Coding = true;

                ON = true;

                // camera move
                Invoke("MoveCamera", GoOutDelay);

                // An object named AdController must be in the scene, because the Find result is
                // used without a null check.
                GameObject.Find("AdController").SendMessage("setShowAdOnNextSceneLoad",
                    "BetweenLevels"); // reklama iskvieciam

				// levelis pakraunamas po laiko
				Invoke("LoadScene", LoadNextLevelDelay);

                if (OpenAnimation != null)
                {
                    MyAnim.AddClip(OpenAnimation, "open");
                    MyAnim.Play("open");
                }
            }
        }
    }

	void StopBlinking()
	{
		// Ends with the current reader lit, whatever blink phase it stopped in.
		CancelInvoke("Blinking");
		// if light is off than ON
        if (CurentColor != null && !CurentColor.activeSelf)
            CurentColor.SetActive(true);
	}

	void Blinking()
	{
        if (CurentColor != null)
        {
            if (CurentColor.activeSelf)
                CurentColor.SetActive(false);
            else
                CurentColor.SetActive(true);
        }
	}

	 void MoveCamera()
	{
        MovingCamera = true; // move the camera and load new level in update
	}

	 void LoadScene()
	{
        Application.LoadLevel(MySceneNumber);
    }

	 void Update(){

        if (MovingCamera)
        {
            // Each frame covers speed*deltaTime of the remaining gap. For example, speed 1 at 60
            // fps covers about 1/60, so the motion slows near the end and needs the thresholds
            // below.
            MainCamera.position = Vector3.Lerp(MainCamera.position, CameraEndPosition.position, CameraGoOutSpeed * Time.deltaTime);
            MainCamera.rotation = Quaternion.Lerp(MainCamera.rotation, CameraEndPosition.rotation, CameraRotateGoingOutSpeed * Time.deltaTime);

            if (Vector3.Distance(MainCamera.position, CameraEndPosition.position) < 0.3f)
            {
                Quaternion rotation = MainCamera.rotation;

                // The move stops only within 0.3 units and 4 degrees. If LoadScene fires first,
                // the scene changes mid-move.
                if (Quaternion.Angle(rotation, CameraEndPosition.rotation) < 4)
                {
                    MovingCamera = false;

                    // Optional second turn toward CameraEndPosition2, run after the move.
                    if (CameraEndPosition2 != null)
                        rotating = true;
                }
            }
        }
        else if (rotating)
        {
            MainCamera.rotation = Quaternion.Lerp(MainCamera.rotation, CameraEndPosition2.rotation, CameraRotateGoingOutSpeed * Time.deltaTime);

            Quaternion rotation = MainCamera.rotation;
            // The turn ends within 1 degree.
            if (Quaternion.Angle(rotation, CameraEndPosition2.rotation) < 1)
            {
                rotating = false;
            }
        }

    }
}
