/*
 * Back control for the settings and credits screens. Clicking it starts MainMenu.GoToMainMenu.
 * Pressing Return does the same while either screen is open, but only on an instance with
 * settingsMainMenuButton set.
 */
using UnityEngine;

public class MainMenuButton : MonoBehaviour
{
	public MainMenu mainMenuObject;
	/// <summary>
	/// Only instances with this flag react to the Return key.
	/// </summary>
	public bool settingsMainMenuButton = false;
	public void  Update (){
		if(settingsMainMenuButton) 
		{
			if(mainMenuObject.inSettings && Input.GetKeyUp(KeyCode.Return))
			{
				mainMenuObject.StartCoroutine(mainMenuObject.GoToMainMenu());
			}else if(mainMenuObject.inCredits && Input.GetKeyUp(KeyCode.Return))
			{
				mainMenuObject.StartCoroutine(mainMenuObject.GoToMainMenu());
			}
		}
	}

	public void  OnMouseDown (){
		mainMenuObject.StartCoroutine(mainMenuObject.GoToMainMenu());
	}

}
