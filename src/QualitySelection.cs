/*
 * Clickable quality option that passes its click to the settings menu and plays the click sound.
 */
using UnityEngine;

public class QualitySelection : MonoBehaviour
{
	public string qualityManagerName;
	public QualitySettingsMenu qualitySettingsMenu;
	
	public void OnMouseDown ()
	{
		qualitySettingsMenu.SelectionDown(this);
		MenuSounds.instance.MenuButtonClicked();
	}
}
