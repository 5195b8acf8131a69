/*
 * Toggle that shows and flips one mute flag. A click asks the settings menu to flip the flag for
 * this toggle's type, then repaints the toggle with the shared off or on material.
 */
using UnityEngine;

public class AudioSelection : MonoBehaviour
{
	public AudioSettingsMenu audioSettingsMenu;
	public AudioSelectionTypes selectionType;

	void Start (){
		UpdateGraphic();
	}
	
	public void UpdateGraphic()
	{
		// Any selection type other than Sound reads the music flag.
		if(selectionType == AudioSelectionTypes.Sound)
		{
			if(Global.instance.muteSound)
				renderer.material = audioSettingsMenu.audioOffMaterial;
			else
				renderer.material = audioSettingsMenu.audioOnMaterial;
		}
		else
		{
			if(Global.instance.muteMusic)
				renderer.material = audioSettingsMenu.audioOffMaterial;
			else
				renderer.material = audioSettingsMenu.audioOnMaterial;	
		}
	}
	
	public void OnMouseDown ()
	{
		// The flip must run before the repaint so the material shows the new state.
		audioSettingsMenu.SelectionDown(this);	
		UpdateGraphic();
		MenuSounds.instance.MenuButtonClicked();
	}
	
}
