/*
 * Shows a swim hint without pausing, only for a profile's first few games. Otherwise it fades in
 * over half a second. Any left mouse press fades it out over about a second and then destroys it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("Gameplay/Hint Popups/Hint Movement")]
public class HintMovement : MonoBehaviour {
	public GUISkin skin;
	
	public Rect rect;
	
	private bool isDone = false;
	
	
	private float fade = 0;
	public void Start() {
		// Counter values 0, 1 and 2 show the hint, while 3 or more remove it at once.
		if(Evvivan.instance.profile.GetInt("_games_played_sameversion",0) > 2) {
			Destroy(gameObject);
			return;
		}
		
		StartCoroutine_Auto( FadeIn() );
	}
	
	public IEnumerator FadeIn() {
		while(fade < 1) {
			if(isDone) yield break;
			fade += Time.deltaTime/0.5f;
			
			yield return null;
		}
		
		fade = 1;
		
		yield break;
	}
	
	public IEnumerator FadeOut() {
		isDone = true;
		
		while(fade > 0) {
			// Fade falls by one per second of scaled time, so fading out from 1 takes about a
			// second.
			fade -= Time.deltaTime;
			yield return null;
		}
		
		fade = 0;
		Destroy(gameObject);
		
		yield break;	
	}
	
	public void OnGUI() {
		GUI.skin = skin;
		
		Color color = GUI.color;
		color.a = fade;
		GUI.color = color;
		
		GUILayout.BeginArea(rect, "Moving Around", "window");
		
		GUILayout.Label("Hold down the mouse button to swim.");
		
		GUILayout.EndArea();
	}
	
	public void Update() {
		if(Input.GetMouseButtonDown(0))
			StartCoroutine_Auto(FadeOut());
	}
}
