using UnityEngine;

public class TakeItem : MonoBehaviour 
{
	public float ScalingNumber = 0;			//число во время анимации increasing scale
	public float disappeardistanse = 0;		//расстояние, на котором объект исчезает в камере
	public Controls Con;					//ссылка на Controls, потому что возможно будут сценарии и без него, тогда КОНТРОЛ будет отключён
	public ControlsCorridor Corr;			//ссылка на Controls-Corridor, потому что возможно будут сценарии и без него, тогда кОНТРОЛ будет отключён
	public bool XRotating = false;			//объект вокруг какой оси вращается. Если выбрано несколько - используется первая из X, Y, Z
	public bool YRotating = false;
	public bool ZRotating = false;
	public bool NotItem = false;
	public AudioSource MyTakeSound;			//звук взятия предмета(может не быть - тогда звук по умолчанию
	private bool taking = false , scale = false , unscale = false , showing = false;
	private string MyName;
	private Vector3 MyScale , NewScale , camerapos;

	void Start () 
	{
		MyName = name;
		MyScale = transform.localScale;
		CheckPrefs();

		// Zero means unset, so an explicit zero is always replaced by the default.
		if (disappeardistanse == 0) disappeardistanse = 0.03f;		//устанавливается расстояние по умолчанию
		if (ScalingNumber == 0) ScalingNumber = 2;					//устанавливается число масштабирования по умолчанию
		NewScale.x = MyScale.x * ScalingNumber;						//разсчитывается новый (увеличенный) масштаб объекта по ...
		NewScale.y = MyScale.y * ScalingNumber;						//... трём осям
		NewScale.z = MyScale.z * ScalingNumber;
	}

	void CheckPrefs()
	{
		//отключается, если у игрока в PlayerPrefs записано , что игрок его уже брал раньше
		string SetPrefsString = MyName + "TAKEN";
		// The key comes from the object name, so objects with the same name share it.
		if(PlayerPrefs.HasKey(SetPrefsString))gameObject.SetActive(false);
	}

	void SetPrefs()
	{
		//если игрок взял объект - его имя записывается в PlayerPrefs
		string SetPrefsString = MyName + "TAKEN";
		PlayerPrefs.SetInt(SetPrefsString , 1);
	}

	void OnTake()
	{
		//не время для взятия объекта? Не позволено! (если объект уже взят - этот код не выполняется)
		if(!scale && !unscale && !taking)scale = true;
	}

	void OnClick1(Transform POS)	//приём координат камеры от Con или Corr
	{
		if(!showing)
		{
			if(Con != null)Con.Coding = true;
			else Corr.Coding = true;
			Invoke("SetTaking",0.1f);
			camerapos = POS.position;
		}
	}

	void OnClick(){}			//пустышка-заглушка. Без неё НЕ РАБОТАЕТ! Не удалять

	void SenMessageToMenu()
	{
		string message;
		if(!NotItem)
		{
			message = "Drag and Drop Root/Item_" + MyName;
			// Requires an active menu object at this path.
			GameObject.Find(message).SendMessage("OnClick");
			SetStaticData.SetInUse(MyName , true);
		}
		PlayerPrefs.SetInt("Item_" + MyName + "Used" , 0);
	}

	void SetTaking()
	{
		if(!taking &&!scale &&!unscale)
		taking = true;
	}

	/// <summary>
	/// Phases run one per frame in order: move to camera, grow, shrink, then rotate while shown. A
	/// later OnTake during showing runs grow and shrink again, and this time the object is saved
	/// and hidden.
	/// </summary>
	void Update () 
	{
		//перемещение к камере
		if(taking)
		{
			transform.position = Vector3.Lerp(transform.position , camerapos , Time.deltaTime * 5);
			// Lerp only approaches camerapos, so the move ends within disappeardistanse of it.
			if(Vector3.Distance(transform.position , camerapos) < disappeardistanse)
			{
				taking = false;
				scale = true;
			}
		}
		else
		//увелечение
		if(scale)
		{
			transform.localScale = Vector3.Lerp(transform.localScale , NewScale , Time.deltaTime * 10);
			// Lerp never reaches the target exactly, so 95% counts as done, e.g. a target of 2
			// ends above 1.9.
			if(transform.localScale.x > NewScale.x * 0.95f)
			{
				scale = false;
				unscale = true;
				// Recovers the original scale, e.g. 1 * 2 = 2, then 2 / 2 = 1.
				MyScale = NewScale/ScalingNumber;
			}
		}
		else
		//уменьшение до нормального размера
		if(unscale)
		{
			transform.localScale = Vector3.Lerp(transform.localScale , MyScale , Time.deltaTime * 10);
			// Shrinking stops within 10% of the original size.
			if(transform.localScale.x < MyScale.x * 1.1f)
			{
				if(!showing)
				{
					unscale = false;
					showing = true;
				}
				else
				{
					showing = false;
					if(Con != null)Con.Coding = false;
					else Corr.Coding = false;
					SetPrefs();
					gameObject.SetActive(false);
					if(MyTakeSound == null)
					{
						//проигрывается звук по умолчанию, если не задан MyTakeSound
						if(Con != null && Con.TakeItemAudio != null)Con.TakeItemAudio.Play();
						else if(Corr != null && Corr.TakeItemAudio != null) Corr.TakeItemAudio.Play();
					}
					//если звук установлен - проигрывается он
					else MyTakeSound.Play();
					SenMessageToMenu();
				}
			}
		}
		else
		//пребывание объекта в камере
		if(showing)
		{
			//равномерное вращение по первой выбранной оси в зависимости от XROTATING YROTARING ZROTATING
			if(XRotating)transform.Rotate(Time.deltaTime * 100,0,0);
			else if(YRotating)transform.Rotate(0,Time.deltaTime * 100,0);
			else if(ZRotating)transform.Rotate(0,0,Time.deltaTime * 100);
		}

	}
}
