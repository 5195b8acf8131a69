/*
 * Holds the shared on and off materials and keeps the mute flags saved. Start restores the flags
 * from PlayerPrefs, and SelectionDown flips the chosen flag in Global and writes it back as 1 for
 * muted or 0 for unmuted.
 */
using UnityEngine;

[System.Serializable]
public class AudioSettingsMenu : MonoBehaviour
{
	//Vars><><><><><><><><><><><><><><><>
	
	public Material audioOnMaterial;
	public Material audioOffMaterial;

	
	////Methods><><><><><><><><><><><><><><><>
		
	public void  Start (){
	
	
		// A missing key leaves the Global default as it is, and any stored value above zero counts
		// as muted.
		if(PlayerPrefs.HasKey("MuteSound"))
			Global.instance.muteSound = PlayerPrefs.GetInt("MuteSound") > 0;

		if(PlayerPrefs.HasKey("MuteMusic"))
			Global.instance.muteMusic = PlayerPrefs.GetInt("MuteMusic") > 0;
	}
	
	public void 	SelectionDown(AudioSelection selection)
	{
		switch(selection.selectionType)
		{
			case AudioSelectionTypes.Sound:
					Global.instance.muteSound = !Global.instance.muteSound;
					// The saved value mirrors the flag that was just flipped.
					PlayerPrefs.SetInt("MuteSound", (!Global.instance.muteSound ? 0 : 1));
					break;
				case AudioSelectionTypes.Music:
					Global.instance.muteMusic = !Global.instance.muteMusic;
					PlayerPrefs.SetInt("MuteMusic", (!Global.instance.muteMusic ? 0 : 1));
					break;	
				default:
					break;	
		}
	}
}
