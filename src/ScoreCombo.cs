using UnityEngine;

/// <summary>
/// A run of score events of one type. Each event counts it up and restarts its time; when the time
/// runs out the keeper reports it and it starts over.
/// </summary>
[System.Serializable]
public class ScoreCombo {
	public string type;
	public string name;			// shown by ScoreUI
	public float time = 3;		// seconds a combo lasts after its last event
	
	[System.NonSerialized] public int currentCombo = 0;
	[System.NonSerialized] public float currentTime = 0;	// seconds left
	
	public void Hit() {
		currentCombo++;
		currentTime = time;
	}
	
	public void Reset() {
		currentCombo = 0;
		currentTime = 0;
	}
}
