/*
 * Runs the game's countdown in a TextMesh. Update subtracts frame time from gameLength. Under ten
 * seconds the text pulses and time slows. Below zero time freezes, the component disables itself
 * and MessageTimerFinished is sent. Sandbox mode shows SANDBOX and skips all counting.
 */
using UnityEngine;

[System.Serializable]
public class Timer : MonoBehaviour {
	private TextMesh textMesh;
	private float timeRemaining = 0;
	
	public float gameLength = 300; //start with 5 minutes
	
	public void Start() {
		textMesh = (TextMesh)GetComponent(typeof(TextMesh));
		timeRemaining = gameLength;
		textMesh.text = Helpers.FormatTime(timeRemaining);
		
		// Enabling the component is what lets Update run.
		StartTimer();
		
		if(Global.use.isSandbox)
			textMesh.text = "SANDBOX";
	}
	
	public void StartTimer() {
		enabled = true;
	}
	
	public void PauseTimer() {
		enabled = false;
	}
	
	public void ResetTimer() {
		timeRemaining = gameLength;
	}
	
	public void Update() {
		if(Global.use.isSandbox) return;
		
		// Time.deltaTime is scaled, so the slowdown set below also stretches the final seconds
		// themselves.
		timeRemaining -= Time.deltaTime;
		
		if(timeRemaining < 0) {
			Time.timeScale = 0;
			
			PauseTimer();
			new MessageTimerFinished();
		} else if(timeRemaining < 10) {
			float strength = Helpers.PercentInRange(timeRemaining,10,1);
			
			float amountScale = strength*0.5f;
			// The value runs from 0 to 1 once per second of remaining time, driving both the pulse
			// size and the shift from white to red.
			float speedSin = (Mathf.Sin(timeRemaining*Mathf.PI*2)+1)/2f;
			
			transform.localScale = Vector3.one+Vector3.one*speedSin*amountScale;
			renderer.material.color = Color.Lerp(Color.white, Color.red, speedSin);
			
			Time.timeScale = Helpers.RemapRange(timeRemaining,2,0,1,0.25f);
		}
		
		textMesh.text = Helpers.FormatTime(timeRemaining);
	}
}
