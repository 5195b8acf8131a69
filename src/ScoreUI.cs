using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Draws the running score and one row per live combo, each row fading with the combo's remaining
/// time and pulsing when it starts or its multiplier rises.
/// </summary>
[System.Serializable]
public class ScoreUI : MonoBehaviour
{
	//Vars><><><><><><><><><><><><><><><>
	
	//Combo Vars
	private ScoreKeeper keeper;
	
	/// <summary>
	/// Seconds of remaining combo time over which the row fades; with 1, a combo at 0.5 seconds
	/// left draws at alpha 0.5.
	/// </summary>
	public float comboFadeTime = 1;		//How long a combo will fade over
	
	public float pulseIntensity = 0.5f;	//How strong the pulse effect will be when animated
	public float pulseSpeed = 30;		//How quickly the pulse effect will be animated
	/// <summary>
	/// Pulse strength lost per second; at 1.5 a full 0.5 pulse dies out in about a third of a
	/// second.
	/// </summary>
	public float pulseFade = 1.5f;		//How quickly the pulse intesity will fade back into 1
	
	//GUI Styles
	public GUIStyle styleOverallScore;
	
	public GUIStyle styleComboName;
	public GUIStyle styleComboMultiplier;
	public GUIStyle styleComboScore;
	
	public float comboGroupHeight = 35;
	
	//GUI Positions
	Rect topGroupRect;
	Rect overallScoreRect;
	
	Rect comboListGroupRect;
		Rect comboGroupRect;
			Rect comboNameRect;
			Rect comboMultiplierRect;
			Rect comboScoreRect;
	
	//Hastable
	Hashtable comboList = new Hashtable();

	////Methods><><><><><><><><><><><><><><><>
	
	//Init
	void Start ()
	{
		keeper = ScoreKeeper.instance;
		SetRects();
	}
	
	//Logic
	void Update ()
	{
		SetRects();
		
		//Setup Combo List of Displays
		
		foreach(ScoreCombo combo in keeper.combos)
		{
			// A combo gets a display entry only while its count is at least 1, and loses it once
			// the count drops below 1, so rows appear and vanish with the combo.
			if(combo.currentCombo > 0 && !comboList.ContainsKey(combo))
				comboList.Add(combo, new ComboDisplayData());
			if(combo.currentCombo < 1 && comboList.ContainsKey(combo))
				comboList.Remove(combo);	
		}
			
		foreach(System.Collections.DictionaryEntry entry in comboList)
		{
			var combo = entry.Key as ScoreCombo;
			var displayData = entry.Value as ComboDisplayData;
			
			// Alpha is 1 while remaining time is at least comboFadeTime and falls to 0 as time
			// runs out.
			displayData.alpha = Mathf.Clamp01(combo.currentTime / comboFadeTime);
			
			if(displayData.isNew)
				displayData.namePulseIntesity = Mathf.Clamp01(pulseIntensity);
			
			// Intensity keeps decreasing every frame, so it is floored at 0 before use to stop the
			// sine term from flipping the scale.
			if(displayData.namePulseIntesity < 0) displayData.namePulseIntesity = 0;
			
			// Scale swings around 1 by the pulse intensity; with intensity 0.5 the text ranges
			// from 0.5x to 1.5x.
			displayData.nameScale = (new Vector2(1,1) * (Mathf.Sin(Time.time * pulseSpeed) * displayData.namePulseIntesity  + 1));
			displayData.namePulseIntesity -=  pulseFade * Time.deltaTime;
			
			// Pulse the multiplier only when the count went up since last frame, not on every
			// frame it stays the same.
			if(combo.currentCombo > displayData.lastComboMultiplier)
				displayData.multiplierPulseIntesity = Mathf.Clamp01(pulseIntensity);
			
			if(displayData.multiplierPulseIntesity < 0) displayData.multiplierPulseIntesity = 0;
			
			displayData.multiplierScale = (new Vector2(1,1) * (Mathf.Sin(Time.time * pulseSpeed) * displayData.multiplierPulseIntesity  + 1));
			displayData.multiplierPulseIntesity -=  pulseFade * Time.deltaTime;
			
			displayData.lastComboMultiplier = combo.currentCombo;
			
			//Mark as not new to count down next display frame
			displayData.isNew = false;
		}
	}
	
	/// <summary>
	/// Layout is worked out in a 1000-unit wide virtual space anchored to the right edge, which the
	/// GUI matrix later scales to the screen.
	/// </summary>
	void SetRects ()
	{
		//Set all rect styles to right side, set root top sliding group rect
		topGroupRect = new Rect(1000-styleOverallScore.fixedWidth - 10, 0, styleOverallScore.fixedWidth, 750);
		
		//Overall score
		overallScoreRect.x = topGroupRect.x;
		overallScoreRect.y = topGroupRect.y;
		overallScoreRect.width = styleOverallScore.fixedWidth;
		overallScoreRect.height = styleOverallScore.fixedHeight;
		
		//Combo List
		comboListGroupRect.x = 0;
		comboListGroupRect.y = overallScoreRect.height;
		comboListGroupRect.width = topGroupRect.width;
		comboListGroupRect.height = topGroupRect.height - overallScoreRect.height;
		
		comboGroupRect.x = 0;
		comboGroupRect.y = 0;
		comboGroupRect.width = comboListGroupRect.width;
		comboGroupRect.height = comboGroupHeight;
		
		comboNameRect.x = topGroupRect.x;
		comboNameRect.y = overallScoreRect.height;
		comboNameRect.width = styleComboName.fixedWidth;
		comboNameRect.height = styleComboName.fixedHeight;
		
		comboMultiplierRect.x = 1000-styleComboMultiplier.fixedWidth;
		comboMultiplierRect.y = overallScoreRect.height + comboGroupHeight - styleComboMultiplier.fixedHeight;
		comboMultiplierRect.width = styleComboMultiplier.fixedWidth;
		comboMultiplierRect.height = styleComboMultiplier.fixedHeight;
	
		comboScoreRect.x = 0;
		comboScoreRect.y = 0;
		comboScoreRect.width = styleComboScore.fixedWidth;
		comboScoreRect.height = styleComboScore.fixedHeight;
	}
	
	//GUI
	public void OnGUI ()
	{
		// Every draw goes through the shared GUI matrix so the 1000-wide layout fits the real
		// screen.
		GUI.matrix = Global.instance.guiMatrix;
		
		//Overall Score
		if(keeper.scoresGame.total == 0)
			GUI.Label(overallScoreRect, "Score: 0", styleOverallScore);
		else
			GUI.Label(overallScoreRect, "Score: " + string.Format("{0:#,#}", keeper.scoresGame.total), styleOverallScore);
		
		
		//Combo List
		int i = 0;
		foreach(System.Collections.DictionaryEntry entry in comboList)
		{	
			var combo = entry.Key as ScoreCombo;
			var displayData = entry.Value as ComboDisplayData;
			
			//Setup group to hold combo name, combo multiplier and backdrop
			 		
			Rect groupRect = comboNameRect;			//Combo name starts locations
			// Each later combo sits one comboGroupHeight lower than the one before it.
			groupRect.y += i * comboGroupHeight; 	//Add just enough to shift above it to the next combo diaplyed in the list
			
			float alpha = displayData.alpha;
			Color color = GUI.contentColor;
			color.a = alpha;
			GUI.contentColor = color;
			
			//Draw text center
			GUIUtility.ScaleAroundPivot(displayData.nameScale, GetRectCenter(groupRect));
			GUI.Label(groupRect, combo.name, styleComboName);
			
			// ScaleAroundPivot changes GUI.matrix, so it is reset after each label to keep the
			// scale from carrying over to the next one.
			GUI.matrix = Global.instance.guiMatrix;
				
			Rect multiplierRect = comboMultiplierRect;			//Combo multiplier starts location
			multiplierRect.y += i * comboGroupHeight;			//Add just enough to shift above it to the next combo diaplyed in the list
				
			GUIUtility.ScaleAroundPivot(displayData.multiplierScale, GetRectCenter(multiplierRect));
			GUI.Label(multiplierRect, "x" + combo.currentCombo, styleComboMultiplier);
			
			GUI.matrix = Global.instance.guiMatrix;
				
			// Restore full opacity so the faded alpha does not leak into the next row or other
			// GUI.
			float alphaUncolored = 1;
			Color colorUncolored = GUI.contentColor;
			colorUncolored.a = alphaUncolored;
			GUI.contentColor = colorUncolored;
			i++;
		}	
	}
	
	Vector2 GetRectCenter (Rect rect)
	{
		return new Vector2(
			rect.x + (rect.width/2),
			rect.y + (rect.height/2)
		);
	}
	
}
