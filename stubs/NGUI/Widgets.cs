// Stand-in for NGUI (Tasharen): the widgets and panel properties that the game's scripts use.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

public class UITweener : MonoBehaviour
{
	// NGUI plays the tween backwards; the stand-in only notes the direction.
	public bool reversed;

	public void PlayReverse()
	{
		reversed = true;
		Debug.Log("UITweener " + name + ": PlayReverse");
	}
}
