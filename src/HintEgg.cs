/*
 * Shows a modal egg-collection hint that pauses play. Start sets Time.timeScale to zero and fades
 * the panel in. The OK button or the Return key starts FadeOut, which restores the time scale and
 * destroys the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("Gameplay/Hint Popups/Hint Egg")]
public class HintEgg : MonoBehaviour {
	public GUISkin skin;
	
	public Rect rect;
	
	private bool isDone = false;
	
	private float fade = 0;
	public void Start() {
		StartCoroutine_Auto( FadeIn() );
	}
	
	public IEnumerator FadeIn() {
		// Time.deltaTime is zero while timeScale is zero, so both fades advance on
		// Global.realDeltaTime instead.
		Time.timeScale = 0;
		while(fade < 1) {
			if(isDone) yield break;
			// Dividing by 0.5 makes fade climb from 0 to 1 over half a second of that clock.
			fade += Global.realDeltaTime/0.5f;
			
			yield return null;
		}
		
		fade = 1;
		
		yield break;
	}
	
	public IEnumerator FadeOut() {
		// Repeated clicks or key presses start only one fade-out, and setting isDone also stops a
		// running FadeIn.
		if(isDone) yield break;
		isDone = true;
		
		while(fade > 0) {
			fade -= Global.realDeltaTime;
			yield return null;
		}
		
		fade = 0;
		Time.timeScale = 1;
		Destroy(gameObject);
		
		yield break;	
	}
	
	public void OnGUI() {
		GUI.skin = skin;
		// The blackout alpha is 0.5*fade, so at full fade the screen is dimmed at half opacity.
		GUI.color = new Color(0.2f,0.2f,0.2f,0.5f*fade);
		GUI.Label(new Rect(0,0,Screen.width,Screen.height), "", "blackoutbutton");
		
		GUI.color = Color.white;
		Color color = GUI.color;
		color.a = fade;
		GUI.color = color;
		
		GUILayout.BeginArea(rect, "Egg Collection", "window");
		
		GUILayout.Label("Eggs will stick to your tentacles!");
		GUILayout.Label("Bring eggs to colorful collection points to grow stronger.");
		
		GUILayout.FlexibleSpace();
		if(GUILayout.Button("OK"))
			StartCoroutine_Auto(FadeOut());
		
		GUILayout.EndArea();
	}
	
	public void Update() {
		if(Input.GetKeyDown("return"))
			StartCoroutine_Auto(FadeOut());
	}
}
