using UnityEngine;

// the corridor's item bar button: shows or hides the bar
public class ItemMenu : MonoBehaviour {
	public UIPanel Bar;

	void OnOpen () {
		Bar.alpha = Bar.alpha > 0 ? 0 : 1;
	}
}
