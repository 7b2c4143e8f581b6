using UnityEngine;

// the chest under StonesOnChestTop: counts the stones put on it and opens when all are placed
public class StonesChest : MonoBehaviour {
	public int Stones = 3;
	public AnimationClip OpenAnimation;
	public GameObject MyInsideItem;

	string PrefsName () {
		return name + SetRoomsEventsName.RoomName;
	}

	void Start () {
		if (PlayerPrefs.GetInt(PrefsName()) == Stones)
			Open();
	}

	void PutStone () {
		int count = PlayerPrefs.GetInt(PrefsName()) + 1;
		PlayerPrefs.SetInt(PrefsName(), count);
		if (count == Stones)
			Open();
	}

	void Open () {
		Animation anim = GetComponent<Animation>();
		anim.AddClip(OpenAnimation, "open");
		anim.Play("open");
		if (MyInsideItem != null && !SetStaticData.CheckItemUsed(MyInsideItem.name) && !SetStaticData.CheckItemInUse(MyInsideItem.name))
			MyInsideItem.SetActive(true);
	}
}
