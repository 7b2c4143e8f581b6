using UnityEngine;
using System.Linq;

// Lock prefab is the same for door and all other openning items
public class OpenItem : MonoBehaviour {
	
	string MyName;
	bool ON;
    public bool UNLOCKED;
	public AnimationClip OpenAnimation, CloseAnimation;
	public AudioSource MyOpenSound; // sound when opening after unlock
	public float OpenSoundDelay; //  dalay after lock is opened
    public float UnlockDelay;
	public AudioSource MyUnlockSound, LockedSound;
	public GameObject MyInsideItem, YangerItem;

    [HideInInspector]
	public Animation MyAnim;

	// Use this for initialization
	protected void Start () {
		MyAnim = GetComponent<Animation>();
		// Setting my name - it's set from old index with the subfolder name
		MyName = name + SetRoomsEventsName.RoomName;
		
		//First chec if unlocked after that check status
		CheckMyLockStatus();
		// The saved open state is restored only for items that are already unlocked.
		if(UNLOCKED)
			CheckMyStatus();		
	}

    public void CheckMyLockStatus() 
    {
                        //set prefs for opened lock
        string NName = MyName + "LOCK";

        if (PlayerPrefs.HasKey(NName))
        {
            UNLOCKED = true;
        }
    }

    public void CheckMyStatus()
    {
		if(PlayerPrefs.HasKey(MyName))
		{
			int OnOff = PlayerPrefs.GetInt(MyName);
			if(OnOff == 1)
			{	// stay oppened
				ON = true;
				SendMessageToYanger(ON);
				// The inside item returns only if it is neither used nor in use, so a taken item
				// stays gone.
				if(MyInsideItem != null && !SetStaticData.CheckItemUsed(MyInsideItem.name) && !SetStaticData.CheckItemInUse(MyInsideItem.name))
					MyInsideItem.SetActive(true);
				
				SetPrefs(ON);
				MyAnim.AddClip(OpenAnimation, "open");
				MyAnim["open"].speed = 10000; //o dabar atidarom 10000 greiciu
				MyAnim.Play("open"); // ir rodom 
			}
		} // else do nothing. if nothing added default is ON = false
    }
	
	void SendMessageToYanger(bool ONOFF)
	{
		if(YangerItem != null)
			YangerItem.SendMessage("OlderItemOnOff", ONOFF);
	}
	
	void SetPrefs(bool ONOFF)
	{
		int number = 0; // ON = 1, OFF = 0
			
			if(ONOFF)
			number = 1;
		
		PlayerPrefs.SetInt(MyName, number);  
	}
	
	void AnimationPlay(bool ONOFF){
		// Ignored while a clip plays. true closes and false opens. The new state is saved, then
		// sent to YangerItem.
		if(!MyAnim.isPlaying)
		{	
				
			if(ONOFF)
			{
				ON = false;
				SetPrefs(ON);
				MyAnim.AddClip(CloseAnimation, "close");
				MyAnim.Play("close");
			}
			else
			{	// opens
				ON = true;
				SetPrefs(ON);
				
				MyAnim.AddClip(OpenAnimation, "open");
				MyAnim.Play("open");
			}
			
			// YangerItem gets OlderItemOnOff with the new state. A GiveMeCard, for example, starts
			// its card timer on true.
			SendMessageToYanger(ON);
			// play open sound
			if(MyOpenSound != null)
			MyOpenSound.PlayDelayed(OpenSoundDelay); // new or animation of obj has delay with open sound
		}
	}
	
	void DelayAnim(){
		
			AnimationPlay(false);
	}
	
	public void OnOpen (string name){

		//set prefs for opened lock
		string NName = MyName + "LOCK";
		// The LOCK key makes CheckMyLockStatus unlock this item on the next load.
		PlayerPrefs.SetInt(NName, 1);
		
		// make this name short to search in arrays
		string Key = name.Substring(5);

		// A sent name shorter than five characters throws ArgumentOutOfRangeException.
		print(Key + " is market as used");
		// set the InUse found key item - false and now used
		SetStaticData.SetInUse(Key, false);
		SetStaticData.SetUsed (Key, true);
		
		print(name + " - my key name");


        // play unlock sound
        if (MyUnlockSound != null)
            MyUnlockSound.Play();

        UNLOCKED = true;

		// Here the inside item is shown without the used or in-use check that CheckMyStatus
		// applies.
		if(MyInsideItem != null)
			MyInsideItem.SetActive(true);
		
		// play animation after delay
		Invoke("DelayAnim", UnlockDelay);
	}

	void OnClick1(){
            // Locked items only play LockedSound.
            if (UNLOCKED)
            {
                if (ON)
                    AnimationPlay(true);
                else
                    AnimationPlay(false);
            }
		else
		{
			// Play locekd sound
			if(LockedSound != null)
				LockedSound.Play();
		}
	}
	 
}
