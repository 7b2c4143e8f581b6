using UnityEngine;

// for flip and other animation of open and close items
// set animations close and open and check off on update
public class FlipItem : MonoBehaviour {
	
	[HideInInspector]
	public string MyName;
	[HideInInspector]
	public bool ON;
	/// <summary>
	/// Set by OlderItemOnOff messages. While it is true, AnimationPlay does nothing.
	/// </summary>
	bool OlderIemONOFF;
	
	public AnimationClip OpenAnimation;
	public AnimationClip CloseAnimation;
	
	public AudioSource MySound; // opening sound
	public float SoundDelay;
	
	[HideInInspector]
	public Animation MyAnim;

	// Use this for initialization
	void Start() {
		MyAnim = GetComponent<Animation>();

        // sets object name and checksi current object ON OFF
        MyName = name + SetRoomsEventsName.RoomName;
		CheckMyStatus();
    }
	
	// sets if it's on or off
	void CheckMyStatus()
	{
        // sets prefs name and gets the value
        if (PlayerPrefs.HasKey(MyName))
        {
            int MyIntONOFF = PlayerPrefs.GetInt(MyName);

            if (MyIntONOFF == 1)
            {   // stay oppened
                ON = true;
                SetPrefs(ON);
                MyAnim.AddClip(OpenAnimation, "open");
                // Speed 10000 finishes the open clip almost at once, so the saved open pose shows
                // on load.
                MyAnim["open"].speed = 10000; //o dabar atidarom 10000 greiciu
                MyAnim.Play("open"); // ir rodom 
            }
        } // else do nothing. if nothing added default is ON = false
    }
	
	public void SetPrefs(bool ONOFF)
	{
		// Saved under MyName: 1 means open, 0 means closed. Only 1 is restored by CheckMyStatus.
		int number = 0; // ON = 1, OFF = 0
			
			if(ONOFF)
			number = 1;
		
		PlayerPrefs.SetInt(MyName, number);  

    }

    public void AnimationPlay(bool ONOFF)
    {
        if (!MyAnim.isPlaying && !OlderIemONOFF)
        {
            // true closes (current ON), false opens. ON flips and is saved before the clip starts.
            if (ONOFF)
            {
                ON = false;
                SetPrefs(ON);
                MyAnim.AddClip(CloseAnimation, "close");
                MyAnim.Play("close");
            }
            else
            {
                ON = true;
                SetPrefs(ON);

                MyAnim.AddClip(OpenAnimation, "open");
                MyAnim.Play("open");
            }
            if (MySound != null)
                MySound.PlayDelayed(SoundDelay);
        }
    }
	
	void OlderItemOnOff(bool OnOff)
	{
		OlderIemONOFF = OnOff;
	}
	
	// open door anim
	void OnClick1(){
        if (ON)
            AnimationPlay(true);
        else
            AnimationPlay(false);
    }
	
	 void Update () {
	
    }
}
