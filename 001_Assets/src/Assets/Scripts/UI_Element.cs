/*
 * Anchors a UI object to the screen edges once, at Start, by rewriting its local x and/or y. The
 * half-extents come from localScale times 10, halved, or from Size halved when OnFBX is set. The
 * screen size comes from GUISettings.MyScreen.
 */
using UnityEngine;

public class UI_Element : MonoBehaviour {
	public enum _Anchor {_Top,_Top_Right,_Right,_Bottom_Right,_Bottom,_Bottom_Left,_Left,_Top_Left, _Center};
	public _Anchor Anchor;
	
	[System.Serializable]
	public class _Padding {public int Top; public int Right; public int Bottom; public int Left;}
	[SerializeField]
	public _Padding Padding;
	
	public bool OnFBX;
	public Vector2 Size;
	private float TextWidth;
	private float TextHeight;
	
	private float ScreenW;
	private float ScreenH;	
	
	void Start () 
	{
	   if(!OnFBX)
	   {
		   TextWidth = transform.localScale.x * 10.0f / 2;
		   TextHeight = transform.localScale.z * 10.0f / 2;
	   }
		else
		{
			TextWidth = Size.x / 2;
		    TextHeight = Size.y / 2;
		}
		ScreenW = GUISettings.MyScreen.x;
		ScreenH = GUISettings.MyScreen.y;	
		// _Center has no case, so the position stays as placed.
		switch (Anchor) 
		{
			case _Anchor._Top:
				SetTop();
				break;
			case _Anchor._Bottom:
				SetBottom();
				break;
			case _Anchor._Bottom_Left:
				SetBottom();
				SetLeft();
				break;
			case _Anchor._Bottom_Right:
				SetBottom();
				SetRight();
				break;
			case _Anchor._Top_Right:
				SetTop();
				SetRight();
				break;
			case _Anchor._Top_Left:
				SetTop();
				SetLeft();
				break;
			case _Anchor._Right:
				SetRight();
				break;
			case _Anchor._Left:
				SetLeft();
				break;
		}		
	}
	
	void SetRight()
	{
		Vector3 tmp = transform.localPosition;
		// With ScreenW 800, TextWidth 50 and Padding.Right 10, x becomes 400 - 50 - 10 = 340,
		// which puts the right edge 10 units inside the screen edge.
		tmp.x = ScreenW / 2 - TextWidth - Padding.Right;
		transform.localPosition = tmp;
	}
	void SetLeft()
	{
		Vector3 tmp = transform.localPosition;
		tmp.x = -ScreenW / 2 + TextWidth + Padding.Left;
		transform.localPosition = tmp;
	}	
	void SetTop()
	{
		Vector3 tmp = transform.localPosition;
		tmp.y = ScreenH / 2 - TextHeight - Padding.Top;
		transform.localPosition = tmp;
	}
	
	void SetBottom()
	{
		Vector3 tmp = transform.localPosition;
		tmp.y = -ScreenH / 2 + TextHeight + Padding.Bottom;
		transform.localPosition = tmp;
	}
	
}
