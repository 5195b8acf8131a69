/*
 * Three-button quality picker tied to QualityManager. Start waits until a current setting exists,
 * then highlights its button. A click repaints all the buttons and applies the chosen setting.
 * Buttons for settings that did not pass every graphics test are drawn in the loading colour.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class QualitySettingsMenu : MonoBehaviour
{
	//Vars><><><><><><><><><><><><><><><>


	public MainMenu mainMenu;
	
	public Renderer lowRenderer;
	public Renderer mediumRenderer;
	public Renderer highRenderer;
	
	////Methods><><><><><><><><><><><><><><><>
	
	public IEnumerator  Start (){

		// Until a current setting exists the component stays disabled, so SelectionDown ignores
		// clicks. The loop checks once per frame.
		while(QualityManager.instance.currentSetting == null){
			
			ResetColors();
			enabled = false;
			yield return true;
		}
		
		enabled = true;
		
		var settingText = QualityManager.instance.currentSetting.name;
		// A setting name other than High, Medium or Low leaves every button unhighlighted.
		if(settingText == "High")			highRenderer.material.color = mainMenu.activeColor;		
		else if(settingText == "Medium")	mediumRenderer.material.color = mainMenu.activeColor;		
		else if(settingText == "Low")		lowRenderer.material.color = mainMenu.activeColor;		
		
		
	}
	
	public void SelectionDown (QualitySelection selection)
	{
		// Input is accepted only while settings are open and the menu is enabled.
		if(!mainMenu.inSettings || !enabled) return;
		
		// Rejects the click when a setting whose name matches the clicked object's name has not
		// passed all tests.
		foreach(var qualitySetting in QualityManager.instance.qualitySettings)
			if(qualitySetting.name == selection.name && qualitySetting.testResults != GraphicsTestResults.PassedAll) 
				return;
		
		ResetColors();
		selection.renderer.material.color = mainMenu.activeColor;
		QualityManager.instance.SetQualitySetting(selection.qualityManagerName);
	}
	
	void ResetColors ()
	{
		foreach(var qualitySetting in QualityManager.instance.qualitySettings)
		{
			Renderer renderer = null;
			var settingText = qualitySetting.name;
			// Only the setting names Low, Medium and High are mapped to a renderer.
			if(settingText == "Low")			renderer = lowRenderer;
			else if(settingText == "Medium")	renderer = mediumRenderer;	
			else if(settingText == "High")		renderer = highRenderer;	

			if(qualitySetting.testResults == GraphicsTestResults.PassedAll)
				renderer.material.color = mainMenu.inactiveColor;
			else
				renderer.material.color = mainMenu.loadingColor;
		}
	}
}
