/*
 * Drives the main menu: hovering highlights an entry, clicking activates it, and most actions move
 * a camera target that Update eases toward every frame. When a play action has been chosen and the
 * camera arrives, Update starts either the sandbox flow or the normal game flow. While the
 * gameplay level is still streaming, Update keeps the Play and Sandbox entries unavailable, and
 * the Play entry shows the download percentage. The inCredits, inSettings and aboutToPlay flags
 * block menu input while another screen is open or a game is starting.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MainMenu : MonoBehaviour
{
	//Vars><><><><><><><><><><><><><><><>
	
	
	public MenuSelection[] selections;
	public Color activeColor = Color.white;
	public Color inactiveColor = Color.white;
	public Color loadingColor = Color.white;
	
	/// <summary>
	/// Index into selections of the highlighted entry; Start sets it to 0 or 2 depending on whether
	/// the Gameplay level can be loaded.
	/// </summary>
	int activeSelectionIndex = 1;
	[HideInInspector]
	public bool inCredits = false;
	[HideInInspector]
	public bool inSettings = false;
	[HideInInspector]
	public bool aboutToPlay = false;
	[HideInInspector]
	public bool sandbox = false;
	
	public Transform cameraTransform;
	public Transform cameraPositionMainMenuTarget;
	public Transform cameraPositionCreditsTarget;
	public Transform cameraPositionSettingsTarget;
	public Transform cameraPositionPlayTarget;
	public float cameraLerpSpeed = 10;
	/// <summary>
	/// Position the camera eases toward; each GoTo method sets it.
	/// </summary>
	Vector3 targetPosition;
	
	public TitleMusic music;

	////Methods><><><><><><><><><><><><><><><>
	
	//Init
	public void  Start (){
		
		targetPosition = cameraPositionMainMenuTarget.position;
		
		// Play (0) starts highlighted only when its level is ready; otherwise Settings (2) starts
		// highlighted.
		if(Application.CanStreamedLevelBeLoaded("Gameplay"))
			activeSelectionIndex = 0;
		else
			activeSelectionIndex = 2;
		
		//disable quit when not using an APK
		if(Global.use.build != EnumBuildTarget.EvvivanStandalone)
		{
			// Entry 5 is the Quit action in ActivateSelection, so selections must hold at least
			// six entries.
			selections[5].colorRenderer.enabled = false;
			selections[5].active = false;
		}
	
		UpdateSelectionEffects();
	}
	
	//Logic
	public void Update ()
	{
		// Each frame the camera covers cameraLerpSpeed * deltaTime of the remaining gap, so it
		// slows as it nears the target. For example, speed 10 at 60 fps moves about a sixth of the
		// gap per frame. Within 0.05 units the camera counts as arrived.
		if(Vector3.Distance(cameraTransform.position, targetPosition) > 0.05f)
			cameraTransform.position = Vector3.Lerp(cameraTransform.position, targetPosition, cameraLerpSpeed * Time.deltaTime);
		else if(aboutToPlay)
		{
			// Snaps the camera the last small distance to the target before starting the game
			// flow.
			cameraTransform.position = targetPosition;
			if(sandbox) Global.use.StartCoroutine(Global.use.FlowSandbox());
			else Global.use.FlowGame();
		}
		
		if(!Application.CanStreamedLevelBeLoaded(Global.use.levelGame))
		{
			selections[0].colorRenderer.material.color = loadingColor;
			// Stream progress runs from 0 to 1 and is shown as a percentage; for example, 0.374
			// rounds to "37%".
			selections[0].text.text = Mathf.RoundToInt(Application.GetStreamProgressForLevel(Global.use.levelGame) * 100) + "%";
			selections[0].active = false;
			
			// The Sandbox entry is shown in the loading colour when sandbox play is allowed and is
			// hidden otherwise.
			if(Global.use.CanPlaySandbox())
			{
				selections[1].colorRenderer.enabled = true;
				selections[1].colorRenderer.material.color = loadingColor;
				selections[1].active = false;
			}
			else
			{
				selections[1].colorRenderer.enabled = false;
				selections[1].active = false;
			}
		}
		else
		{
			// Once the level has loaded, these entries are repainted every frame, so their colour
			// follows activeSelectionIndex.
			selections[0].colorRenderer.material.color = (activeSelectionIndex == 0 ? activeColor : inactiveColor);
			selections[0].text.text = "Play";
			selections[0].active = true;
			
			if(Global.use.CanPlaySandbox())
			{
				selections[1].colorRenderer.enabled = true;
				selections[1].colorRenderer.material.color = (activeSelectionIndex == 1 ? activeColor : inactiveColor);
				selections[1].active = true;
			}
			else
			{
				selections[1].colorRenderer.enabled = false;
				selections[1].active = false;
			}
		}
		
	}
	
	/// <summary>
	/// Maps an entry index to its action: 0 play, 1 sandbox, 2 settings, 3 credits, 4 login, 5
	/// quit. Any other value does nothing.
	/// </summary>
	void ActivateSelection (int selectionID){
		switch(selectionID)
		{
		    case 0:
				GoToGame();
		        break;
		   	case 1:
				GoToSandbox();
		        break;
			case 2:
				StartCoroutine(GoToSettings());
		        break;
			case 3:
				StartCoroutine(GoToCredits());
		        break;
			case 4:
				GoToLogin();
		        break;
			case 5:
				Application.Quit();
		        break;
			default:
				break;
		}
	}
	/// <summary>
	/// Turns off every entry's effects, then turns on only the active entry's effects and resets
	/// all colours. While the gameplay level is not loaded, the first two entries get the loading
	/// colour and are marked unavailable. The active colour is applied last.
	/// </summary>
	void UpdateSelectionEffects (){
		//Set all effects off
		foreach(var selection in selections){
			foreach(var effect in selection.effects){
				effect.SetActiveRecursively(false);
			}
		}
		//Set active effect on
		foreach(var effect in selections[activeSelectionIndex].effects){
				effect.SetActiveRecursively(true);
		}
		//reset colors
		foreach(var selection in selections){
			selection.colorRenderer.material.color = inactiveColor;
		}
		if(!Application.CanStreamedLevelBeLoaded(Global.use.levelGame))
		{
			selections[0].colorRenderer.material.color = loadingColor;
			selections[1].colorRenderer.material.color = loadingColor;
			selections[0].active = false;
			selections[1].active = false;
		}
		//Set active selection color
		selections[activeSelectionIndex].colorRenderer.material.color = activeColor;
	}
	
	//Interface
	public void SelectionHoverOver (int selectionIndex){
		
		//disallow over activate and hover if selection isnt available
		if(!selections[selectionIndex].active) return;
		
		// Hover is ignored while another screen is open or a game is starting.
		if(inCredits || inSettings || aboutToPlay) return;
		
		activeSelectionIndex = selectionIndex;
		UpdateSelectionEffects();
	}
	
	public void SelectionDown (int selectionIndex){
		
		//disallow over activate and hover if selection isnt available
		if(!selections[selectionIndex].active) return;
		
		if(inCredits || inSettings || aboutToPlay) return;
		
		MenuSounds.instance.MenuButtonClicked();
		// Activates activeSelectionIndex, the entry last accepted by SelectionHoverOver, not the
		// index passed in.
		ActivateSelection(activeSelectionIndex);
	}
	
	public void GoToGame (){
		music.StartCoroutine(music.FadeOut());
		targetPosition = cameraPositionPlayTarget.position;
		// Update starts the game flow once the camera reaches the play position.
		aboutToPlay = true;
	}
	
	public void GoToSandbox (){
		music.StartCoroutine(music.FadeOut());
		targetPosition = cameraPositionPlayTarget.position;
		sandbox = true;
		aboutToPlay = true;
	}
	
	public IEnumerator  GoToSettings (){
		targetPosition = cameraPositionSettingsTarget.position;
		// The screen flag is set one frame after the camera target changes.
		yield return true;
		inSettings = true;
	}

	public IEnumerator GoToCredits (){
		targetPosition = cameraPositionCreditsTarget.position;
		yield return true;
		inCredits = true;
	}

	public void GoToLogin (){
		Global.instance.FlowLogin(true);
	}

	public IEnumerator GoToMainMenu (){
		MenuSounds.instance.MenuButtonClicked();
		targetPosition = cameraPositionMainMenuTarget.position;
		// The flags stay set for half a second while the camera travels back, so menu input
		// remains blocked until they clear.
		yield return new WaitForSeconds(0.5f);
		
		inCredits = false;
		inSettings = false;
	}
	
	//GUI
	public void  OnGUI (){
		// Draws the version label near the bottom-left corner.
		GUI.Label(new Rect(8, Screen.height - 16, 128, 128), "v" + Global.use.gameVersion);
	}
	
}
