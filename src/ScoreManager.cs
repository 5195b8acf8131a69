/*
 * Turns gameplay messages into score and achievements. Awake publishes the instance through the
 * static use field. Start links to ScoreKeeper.instance and, only if one exists, subscribes to the
 * gameplay, enemy and squidy channels. The handlers funnel points through ScoreEvent, which scales
 * them and passes them to the keeper. Per-type kill counts and collector kills are kept locally
 * for achievements and for the end-of-level bonuses in CalculateBonuses.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
[AddComponentMenu("Gameplay/Score Manager")]
public class ScoreManager : MonoBehaviour {
	public float scoreUniversalMultiply = 1;
	public TextMeshPop textTest;
	public float popupScaleLow = 0.2f;
	public float popupScaleHigh = 0.5f;
	
	/// <summary>
	/// This is assigned in Start, and ScoreEvent and CalculateBonuses dereference it without a
	/// check.
	/// </summary>
	[HideInInspector] public ScoreKeeper keeper;
	
	/// <summary>
	/// Maps enemyName to a kill count, and only its number of distinct keys is read, for the
	/// seven-types achievement.
	/// </summary>
	private Hashtable enemyKilledByType = new Hashtable();
	
	/// <summary>
	/// Counts kills credited to a collector, and five or more earn the trickster bonus.
	/// </summary>
	private int killsCatcher;
	
	public static ScoreManager use;
	
	public void Awake() {
		use = this;
	}
	
	public void Start() {
		keeper = ScoreKeeper.instance;
		
		if(!keeper) Debug.LogError("ScoreManager can't find the ScoreKeeper");
		else {
			Messenger.use.Listen("gameplay", this);
			Messenger.use.Listen("enemy", this);
			Messenger.use.Listen("squidy", this);
			
			keeper.manager = gameObject;
		}
	}
	
	public void Score_ComboDone(ScoreCombo combo) {
		// Only combos of three or more reach the ticker, so a count of 3 yields "3x <type>
		// Combo!".
		if(combo.currentCombo > 2)
			TextTicker.instance.Add(string.Format("{0}x {1} Combo!", combo.currentCombo, combo.type));
	}
	
	public void CalculateBonuses() {
		if(RecordKeeper.instance.GetValue("Eggs Collected") >= 20)
			keeper.Bonus("hatchery");
		
		if(RecordKeeper.instance.GetValue("Creatures Destroyed") >= 20)
			keeper.Bonus("terror");
		
		if(killsCatcher >= 5)
			keeper.Bonus("trickster");
		
		// A tentacle count above 30 earns one bonus, and exactly 3 earns another.
		if(Gameplay.use.activeSquid.GetTentacleCount() > 30)
			keeper.Bonus("tentacles");
		
		if(Gameplay.use.activeSquid.GetTentacleCount() == 3)
			keeper.Bonus("stubbs");
		
		if(keeper.scoresLevel.total == 0)
			keeper.Bonus("noscore");
	}
	
	public void _TentacleSegmentAdded(MessageTentacleSegmentAdded msg) {
		if(Gameplay.use.activeSquid.GetTentacleCount() >= 60)
			EvvivanAchievements.instance.StartCoroutine_Auto( EvvivanAchievements.instance.Did(114) );
	}
	
	public void _EggAttached(MessageEggAttached msg) {
		// Attaching an egg scores 50 base points before hasEverAttached is set.
		ScoreEvent("pickup", "egg", 50, msg.egg.transform.position);
		
		msg.egg.hasEverAttached = true;
	}
	
	public void _EggCollected(MessageEggCollected msg) {
		// A delivered egg scores 250 base points, or 500 at the collector whose id is "heaven".
		int score = 250;
		
		if(msg.collector.id == "heaven")
			score = 500;
				
		ScoreEvent("collect", "egg", score, msg.egg.transform.position);
	}
	
	public void _EnemyDied(MessageEnemyDied msg) {
		RecordKeeper.instance.AddTo("Creatures Destroyed");
		// The key is built from the plural name, for example "Eels Destroyed", which the eel check
		// below reads back.
		RecordKeeper.instance.AddTo(msg.enemy.enemyNamePlural+" Destroyed");
		
		Helpers.HashtableAddTo(enemyKilledByType, msg.enemy.enemyName, 1);
		
		if (enemyKilledByType.Count >= 7)
			EvvivanAchievements.instance.StartCoroutine_Auto( EvvivanAchievements.instance.Did(107) );
		
		// Eel and crab thresholds read the global record scope, while the clam threshold reads the
		// per-game scope.
		if (msg.enemy.enemyName == "Eel")
			if (RecordKeeper.instance.GetValue("Eels Destroyed", EnumRecordScope.Global) >= 10)
				EvvivanAchievements.instance.StartCoroutine_Auto( EvvivanAchievements.instance.Did(112) );
		
		if (msg.enemy.enemyName == "Clam")
			if (RecordKeeper.instance.GetValue("Clams Destroyed", EnumRecordScope.Game) >= 10)
				EvvivanAchievements.instance.StartCoroutine_Auto( EvvivanAchievements.instance.Did(115) );
		
		if (msg.enemy.enemyName == "Crab")
			if (RecordKeeper.instance.GetValue("Crabs Destroyed", EnumRecordScope.Global) >= 30)
				EvvivanAchievements.instance.StartCoroutine_Auto( EvvivanAchievements.instance.Did(116) );
		
		if (msg.enemy.enemyName == "Sea Dragon")
			EvvivanAchievements.instance.StartCoroutine_Auto( EvvivanAchievements.instance.Did(106) );
		
		float multiplyer = 1;
		// Kills made by a collector are multiplied: a 100-point enemy gives 250 at the heaven
		// collector and 500 at any other, before the universal multiplier.
		if(msg.type == "collector") {
			killsCatcher++;
			Collector targetCollector = (Collector)msg.source.GetComponent(typeof(Collector));
			if(targetCollector.id == "heaven") {
				EvvivanAchievements.instance.StartCoroutine_Auto( EvvivanAchievements.instance.Did(111) );
				multiplyer = 2.5f;
			} else {
				EvvivanAchievements.instance.StartCoroutine_Auto( EvvivanAchievements.instance.Did(113) );
				multiplyer = 5;
			}
		}
			
		// The lowercased enemy name becomes the event type and "killed" the variant, which is also
		// how the jellyfish combo check finds jellyfish kills.
		ScoreEvent(msg.enemy.enemyName.ToLower(), "killed", (int)(msg.enemy.points*multiplyer),msg.enemy.transform.position);
	}
	
	public DataScoreEvent ScoreEvent(string type, string variant, int points, Vector3 position) {
		// The cast truncates, so 250 points with a multiplier of 1.5 gives 375, and 33 at 1.5
		// gives 49.
		points = (int)(points*scoreUniversalMultiply);
		
		DataScoreEvent scoreEvent = keeper.ScoreEvent(type, variant, points, position);
		
		if(type == "jellyfish")
			if(scoreEvent.combo >= 5)
				EvvivanAchievements.instance.StartCoroutine_Auto( EvvivanAchievements.instance.Did(105) );
		
		if(keeper.scoresLevel.total >= 1000000)
			EvvivanAchievements.instance.StartCoroutine_Auto( EvvivanAchievements.instance.Did(109) );
		
		// The 100000-point achievement only counts while the active squid has never been damaged.
		if(!Gameplay.use.activeSquid.hasBeenDamaged)
			if(keeper.scoresLevel.total >= 100000)
				EvvivanAchievements.instance.StartCoroutine_Auto( EvvivanAchievements.instance.Did(117) );
		
		
		return scoreEvent;
	}
	
	public void PointsPopup(int points, Vector3 position, string suffix) {
		TextMeshPop obj = null;
		string posTxt = null;
		
		// Both branches use the same prefab, and negative values are shown without a sign, so
		// -1500 with an empty suffix reads "1,500".
		if(points >= 0) {
			obj = textTest;
			posTxt = String.Format("{0:#,0}{1}", points, suffix);
		} else {
			obj = textTest;
			posTxt = String.Format("{0:#,0}{1}", points*-1, suffix);
		}
		
		
		TextMeshPop popup = (TextMeshPop)Instantiate(obj, position, Quaternion.identity);
		popup.SetText(posTxt);
		
		// The magnitude becomes a strength, and Mathf.Lerp clamps it to 0 to 1 between
		// popupScaleLow and popupScaleHigh.
		float strength = Helpers.PercentInRange( Mathf.Abs(points), 1, 2 );
		float scale = Mathf.Lerp(popupScaleLow,popupScaleHigh, strength);
		popup.transform.localScale = Vector3.one*scale;
	}
	
	public void TextPopup(string text, Vector3 position) {
		
	}
	
	public void TextPopup(string text) {
		
	}
}
