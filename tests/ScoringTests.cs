using UnityEngine;
using Xunit;

// Job 5: score, combos, game-over bonuses and records, through the Gameplay level's own callers.
public class ScoringTests
{
	static ScoreKeeper Keeper { get { return ScoreKeeper.instance; } }

	// Eggs collected one after another at a collector, as Egg.OnTriggerStay does when one is drained.
	static void Collect(int eggs)
	{
		Collector c = GameObject.Find("CollectorLeft").GetComponent<Collector>();
		for (int i = 0; i < eggs; i++) {
			Egg egg = (Egg)Object.Instantiate(EggManager.use.prefabEgg, new Vector3(0, 300, 0), Quaternion.identity);
			Game.For(0.04f);
			egg.Collect(c);
		}
	}

	// The screen's text after the next frame is drawn.
	static string Screen()
	{
		Game.For(0.02f);
		int start = Game.output.GetStringBuilder().Length;
		EngineHost.PrintScreen();
		return Game.output.ToString().Substring(start);
	}

	static int Eggs(EnumRecordScope scope)
	{
		return RecordKeeper.instance.GetValue("Eggs Collected", scope);
	}

	[Fact]
	public void ComboMultipliesPointsThenTimesOutIsReportedAndStartsOver()
	{
		Game.Run("", "Gameplay", 3);
		Collect(3);
		ScoreManager.use.ScoreEvent("pickup", "egg", 50, Vector3.zero);
		ScoreManager.use.ScoreEvent("pickup", "egg", 50, Vector3.zero);
		Assert.Equal(250 + 500 + 750 + 50 + 100, Keeper.scoresGame.total);
		string hud = Screen();
		Assert.Contains("[screen] Score: 1,650\n", hud);
		Assert.Contains("[screen] Egg Collect\n[screen] x3\n", hud);
		Assert.Contains("[screen] Egg Grab\n[screen] x2\n", hud);

		Game.For(3.5f);
		hud = Screen();
		Assert.Contains("[screen] 3x collect Combo!\n", hud);
		Assert.DoesNotContain("pickup Combo!", hud);
		Assert.DoesNotContain("Egg Collect", hud);

		Collect(1);
		Assert.Equal(1650 + 250, Keeper.scoresLevel.total);
		Assert.Contains("[screen] Egg Collect\n[screen] x1\n", Screen());
	}

	[Fact]
	public void CollectComboIsMadeWhenAnEggMessageReadsItBeforeAnyScore()
	{
		Game.Run("", "Gameplay", 3);
		Keeper.combos.Clear();	// a keeper whose scene lists no combos
		Collect(21);
		// EggManager read the same combo counting up: achievement 103 at a 20 collect combo
		Assert.Contains("[portal] achievement 103\n", Game.output.ToString());
		Assert.Equal(250 * 21 * 22 / 2, Keeper.scoresGame.total);
		Assert.Contains("[screen] x21\n", Screen());
	}

	// Game over with the squid's 32+ tentacles: "tentacles" 5000; "hatchery" 10000 from 20 eggs.
	[Fact]
	public void GameOverAddsHatcheryBonusAtTwentyEggs()
	{
		Game.Run("", "Gameplay", 3);
		Collect(20);
		new MessageTimerFinished();
		int score = 250 * 210 + 5000 + 10000;
		Assert.Contains("[portal] level log gameScore=" + score + " score=" + score + "\n", Game.For(0.1f));
	}

	[Fact]
	public void GameOverWithNothingScoredGivesNoscoreBonus()
	{
		Game.Run("", "Gameplay", 3);
		TentacleBase tb = Gameplay.use.activeSquid.tentacleBases[0];
		tb.BreakTentacle((Tentacle)tb.tentacles[1]);	// 25 tentacles: no "tentacles" bonus
		new MessageTimerFinished();
		Assert.Contains("[portal] level log gameScore=1 score=1\n", Game.For(0.1f));
	}

	[Fact]
	public void RecordsCountPerLevelAndGameAndTheGlobalOneLasts()
	{
		Game.Run("", "Gameplay", 3);
		Collect(2);
		Assert.Equal(new[] { 2, 2, 2 }, new[] { Eggs(EnumRecordScope.Level), Eggs(EnumRecordScope.Game), Eggs(EnumRecordScope.Global) });

		Global.use.FlowGame();
		Game.For(1);
		Assert.Equal(new[] { 0, 0, 2 }, new[] { Eggs(EnumRecordScope.Level), Eggs(EnumRecordScope.Game), Eggs(EnumRecordScope.Global) });
		Collect(1);
		Assert.Equal(new[] { 1, 1, 3 }, new[] { Eggs(EnumRecordScope.Level), Eggs(EnumRecordScope.Game), Eggs(EnumRecordScope.Global) });
		new MessageTimerFinished();	// game over saves the profile

		Game.Run("", "Gameplay", 3, keepSaves: true);
		Assert.Equal(0, RecordKeeper.instance.GetValue("Eggs Collected"));
		Assert.Equal(3, Eggs(EnumRecordScope.Global));
	}
}
