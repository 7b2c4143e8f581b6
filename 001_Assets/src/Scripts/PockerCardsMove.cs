using UnityEngine;

// moving the pocker cards to some place message from parent FlipItem.cs script
public class PockerCardsMove : MonoBehaviour {

	public Transform MyEndPos;
	public float speed, distanse;
	public AudioSource MySound;
	public GameObject ParentObj; // pocker checks item before animation and sets pref

	Vector3 Endpos;
	bool move;
	bool SoundDisable;
	string MyName;

    void Start()
    {
		MyName = name;

		if(distanse == 0)
		distanse = 0.05f;
		
        Endpos = MyEndPos.transform.position;
        move = true;
		// May deactivate this object when the parent's saved value is 3.
		GetPlayerPrefsParent();
        
		if(speed == 0)
		speed = 6;

        // Read before Update sets the key, so the sound plays only on the first arrival ever.
        SoundDisable = GetPlayerPrefs();

    }

    void Update()
    {
        if (move)
        {
            // At speed 6 and 60 fps each frame covers a tenth of the remaining gap, so distanse
            // decides when the cards count as arrived.
            transform.position = Vector3.Lerp(transform.position, Endpos, Time.deltaTime * speed);
            
				if (Vector3.Distance(transform.position, Endpos) < distanse)
                {
                 
					// Set on arrival. Later loads still move the cards, but silently.
					SetPlayerPrefs();
				
					move = false; // move end and check off sound

                    if (MySound != null && !SoundDisable)
                        MySound.Play();

                }
        }

    }

    // sets item prefs obj MyDoorItem used
    void SetPlayerPrefs()
    {
        PlayerPrefs.SetInt(MyName, 1);
    }

	void GetPlayerPrefsParent()
	{
		if(ParentObj != null && PlayerPrefs.HasKey(ParentObj.name))
		{
			//if scene was reloaded but card events were remembered having the parent prefs off
			int parentVal = PlayerPrefs.GetInt(ParentObj.name);
			if(parentVal == 3)
            gameObject.SetActive(false);
		}
	}

    // get prefs  item MyDoorItem used
    bool GetPlayerPrefs()
    {
        bool found = PlayerPrefs.HasKey(MyName);

        return found;
    }
}
