using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps the score: combos per event type, the level's and the game's totals, and the game-over
/// bonuses. Reports to the ScoreManager object in `manager` (PointsPopup, Score_ComboDone).
/// </summary>
[System.Serializable]
[AddComponentMenu("Gameplay/Score Keeper")]
public class ScoreKeeper : MonoBehaviour {
	[System.Serializable]
	public class Scores {
		public int total;
	}
	
	[System.Serializable]
	public class BonusPoints {
		public string name;
		public int points;
	}
	
	public List<ScoreCombo> combos = new List<ScoreCombo>();
	public BonusPoints[] bonuses;	// set by the scene
	
	[HideInInspector] public GameObject manager;
	[HideInInspector] public Scores scoresLevel = new Scores();
	[HideInInspector] public Scores scoresGame = new Scores();
	
	public static ScoreKeeper instance;
	
	public void Awake() {
		instance = this;
	}
	
	public void Start() {
		Messenger.use.Listen("gameplay", this);
	}
	
	public void _NewGame(MessageNewGame msg) {
		scoresLevel = new Scores();
		scoresGame = new Scores();
		foreach(ScoreCombo combo in combos) combo.Reset();
	}
	
	/// <summary>
	/// The combo of that type; made (named after the type) if there is none yet.
	/// </summary>
	public ScoreCombo GetCombo(string type) {
		foreach(ScoreCombo c in combos)
			if(c.type == type) return c;
		
		ScoreCombo combo = new ScoreCombo();
		combo.type = type;
		combo.name = type.Substring(0,1).ToUpper() + type.Substring(1);
		combos.Add(combo);
		return combo;
	}
	
	/// <summary>
	/// Counts the type's combo up and adds points times the combo count, e.g. the third "collect"
	/// in a row of 250 adds 750.
	/// </summary>
	public DataScoreEvent ScoreEvent(string type, string variant, int points, Vector3 position) {
		ScoreCombo combo = GetCombo(type);
		combo.Hit();
		
		DataScoreEvent e = new DataScoreEvent();
		e.type = type;
		e.variant = variant;
		e.points = points;
		e.combo = combo.currentCombo;
		e.position = position;
		
		Add(points*e.combo);
		
		ScoreManager scoreManager = manager ? (ScoreManager)manager.GetComponent(typeof(ScoreManager)) : null;
		if(scoreManager) scoreManager.PointsPopup(points, position, e.combo > 1 ? " x" + e.combo : "");
		return e;
	}
	
	public void Bonus(string name) {
		if(bonuses != null) foreach(BonusPoints b in bonuses)
			if(b.name == name) {
				Add(b.points);
				return;
			}
		Debug.LogWarning("No bonus named " + name);
	}
	
	void Add(int points) {
		scoresLevel.total += points;
		scoresGame.total += points;
	}
	
	/// <summary>
	/// Hands the ended level's scores to the portal.
	/// </summary>
	public void SendLevelLog() {
		Hashtable log = new Hashtable();
		log["score"] = scoresLevel.total;
		log["gameScore"] = scoresGame.total;
		Evvivan.instance.SendLevelLog(log);
	}
	
	/// <summary>
	/// Runs the combos' clocks (game time, so they stop while paused); one that runs out is
	/// reported and starts over.
	/// </summary>
	public void Update() {
		for(int i = 0; i < combos.Count; i++) {
			ScoreCombo combo = combos[i];
			if(combo.currentCombo < 1) continue;
			
			combo.currentTime -= Time.deltaTime;
			if(combo.currentTime <= 0) {
				if(manager) manager.SendMessage("Score_ComboDone", combo, SendMessageOptions.DontRequireReceiver);
				combo.Reset();
			}
		}
	}
}
