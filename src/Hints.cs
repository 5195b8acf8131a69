/*
 * Two modal hint popups that pause the game while shown. Each one sets timeScale to 0 and fades
 * in, then draws a dimmed full-screen backdrop and a message window. On OK or Return it fades out,
 * sets timeScale back to 1 and destroys its own object. The two classes differ only in their
 * window title and text.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Gameplay/Hint Popups/Hint Stubby")]
[System.Serializable]
public class HintStubby : MonoBehaviour {
	
	public GUISkin skin;
	public Rect rect;
	
	/// <summary>
	/// Set by the first FadeOut, so any later OK or Return is ignored and FadeIn stops raising
	/// fade.
	/// </summary>
	private bool isDone = false;
	private float fade = 0f;
	
	public void Start()
	{
		StartCoroutine(FadeIn());
	}
	
	public void OnGUI()
	{
		GUI.skin = skin;
					
		//Set opacity of background
		GUI.color = new Color(0.2f,0.2f,0.2f,0.5f*fade);
		// The backdrop reaches half opacity at full fade, so fade 0.5 gives alpha 0.25.
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "blackoutbutton");
		
		
		//Set opacity
		GUI.color = Color.white;
		Color color = GUI.color;
		color.a = fade;
		GUI.color = color;		
		GUILayout.BeginArea(rect, "Healing Tentacles", "window");
		GUILayout.Label("Ouch!  You're low on tentacles.");
		GUILayout.Label("Swim into a collection point for a free recharge.");
		GUILayout.FlexibleSpace();

		if (GUILayout.Button("OK")) StartCoroutine(FadeOut());
		GUILayout.EndArea();
	}
	
	public void Update()
	{
		if (Input.GetKeyDown("return")) StartCoroutine(FadeOut());
	}
	
	public IEnumerator FadeIn()
	{
		Time.timeScale = 0;
		while (fade < 1)
		{
			if (isDone) yield break;
			
			//Set it with a quick fade-in
			fade += Global.realDeltaTime*2f; //Fades in over .5 seconds
			yield return null;
		}
		fade = 1f;
	}
	
	public IEnumerator FadeOut()
	{
		if (isDone) yield break;
		else isDone = true;
			   
		while(fade > 0)
		{
			// Fade drops by one per unit of Global.realDeltaTime, half the fade-in rate, so fading
			// out takes twice as long as fading in.
			fade -= Global.realDeltaTime;
			yield return null;
		}
		fade = 0f;
		
		// Set only after the fade, so the game stays paused until the popup has gone.
		Time.timeScale = 1;
		Object.Destroy(gameObject);
	}

}


/// <summary>
/// Same as HintStubby apart from its window title and text.
/// </summary>
[AddComponentMenu("Gameplay/Hint Popups/Hint Tentacle Break")]
[System.Serializable]
public class HintTentacleBreak : MonoBehaviour {
	
	public GUISkin skin;
	public Rect rect;
	
	private bool isDone = false;
	private float fade = 0f;
	
	public void Start()
	{
		StartCoroutine(FadeIn());
	}
	
	public void OnGUI()
	{
		GUI.skin = skin;
					
		//Set opacity of background
		GUI.color = new Color(0.2f,0.2f,0.2f,0.5f*fade);
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "blackoutbutton");
		
		
		//Set opacity
		GUI.color = Color.white;
		Color color = GUI.color;
		color.a = fade;
		GUI.color = color;		
		GUILayout.BeginArea(rect, "Tentacle Broken!", "window");
		GUILayout.Label("You lost a piece of tentacle!");
		GUILayout.Label("Enemies can hurt you.  When they flash, watch out.");
		GUILayout.FlexibleSpace();

		if (GUILayout.Button("OK")) StartCoroutine(FadeOut());
		GUILayout.EndArea();
	}
	
	public void Update()
	{
		if (Input.GetKeyDown("return")) StartCoroutine(FadeOut());
	}
	
	public IEnumerator FadeIn()
	{
		Time.timeScale = 0;
		while (fade < 1)
		{
			if (isDone) yield break;
			
			//Set it with a quick fade-in
			fade += Global.realDeltaTime*2f; //Fades in over .5 seconds
			yield return null;
		}
		fade = 1f;
	}
	
	public IEnumerator FadeOut()
	{
		if (isDone) yield break;
		else isDone = true;
			   
		while(fade > 0)
		{
			fade -= Global.realDeltaTime;
			yield return null;
		}
		fade = 0f;
		
		Time.timeScale = 1;
		Object.Destroy(gameObject);
	}

}
