using UnityEngine;

/// <summary>
/// One scored event, as ScoreKeeper.ScoreEvent counted it.
/// </summary>
[System.Serializable]
public class DataScoreEvent {
	public string type;
	public string variant;
	public int points;		// before the combo
	public int combo;		// the combo count it made: points * combo were added
	public Vector3 position;
}
