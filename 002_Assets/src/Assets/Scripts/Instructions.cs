/*
 * Pages through a set of instruction objects one at a time, and the 1-based currentPage decides
 * which page and which previous and next buttons are active. Start caches the buttons and, the
 * first time scene 1 loads, opens page 3.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Instructions : MonoBehaviour
{
	public GameObject instructions;
	public GameObject[] pages;
	private GameObject nextButton;
	private GameObject prevButton;
	private int currentPage = 1;

	public virtual void Start()
		{
		if (pages.Length == 0)
			Debug.LogError("Instructions.js: Set numPages");

		// Activate the instructions so we can get the objects
		instructions.SetActive(true);
		nextButton = GameObject.Find("Panel-Instructions/Instructions/NextButton");
		prevButton = GameObject.Find("Panel-Instructions/Instructions/PrevButton");
		instructions.SetActive(false);

		if ( Application.loadedLevel == 1 )
		{
			if ( !PlayerPrefs.HasKey("infoCorridor") ) {
				PlayerPrefs.SetInt("infoCorridor", 1);
				PlayerPrefs.Save();
				showInstructions("Page3");
			}
		}
	}
	
	public virtual void showInstructions(string page )
	{
		currentPage = 1;
		// Only one digit after "Page" is parsed, so "Page3" opens page 3 and pages past 9 cannot
		// be named. Other strings open page 1, and a string shorter than five characters makes
		// Substring throw.
		if(page.Substring(0, 4) == "Page")
			currentPage = UnityBuiltins.parseInt(page.Substring(4, 1));
		instructions.SetActive(true);
		showCurrentPage();
	}
	
	public virtual void CloseButton()
	{
		instructions.SetActive(false);
	}
	
	public virtual void nextPage()
	{
		currentPage += 1;
		showCurrentPage();
	}
	
	public virtual void previousPage()
	{
		currentPage -= 1;
		showCurrentPage();
	}
	
	public virtual void showCurrentPage()
	{
		int i;
		
		Debug.Log("currentPage="+currentPage);
		
		if(currentPage > 1)
			prevButton.SetActive(true);
		else
			prevButton.SetActive(false);
		if(currentPage < pages.Length)
			nextButton.SetActive(true);
		else
			nextButton.SetActive(false);
		
		// A currentPage outside 1 to pages.Length leaves every page inactive.
		for(i = 0; i < pages.Length; i++)
		{
			if(currentPage == i + 1)
				pages[i].SetActive(true);
			else
				pages[i].SetActive(false);
		}
	}

}
