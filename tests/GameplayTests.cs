using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Jobs 5-10 played through the example's levels on input scripts; a blind script can't steer to an egg, an
// enemy or the urchin, so the tests put them where a swim would have taken them.
public class GameplayTests
{
	// Swim up with the mouse held, then let go: the tentacles trail in the play plane.
	public const string SwimUp = "0.1 down mouse0\n0.1 mouse 512 740\n1 up mouse0\n";

	static Squid Squid { get { return Gameplay.use.activeSquid; } }

	// The screen's text after the next frame.
	static string Screen()
	{
		Game.For(0.02f);
		int from = Game.output.GetStringBuilder().Length;
		EngineHost.PrintScreen();
		return Game.output.ToString().Substring(from);
	}

	static void MoveTo(Component c, Vector3 at)
	{
		c.transform.position = at;
		c.rigidbody.velocity = Vector3.zero;
	}

	[Fact]
	public void Job05_TimedGameSwimsToTheMouseBoostsOnceAndEndsWithBonusesSummaryLogAndSave()
	{
		// a second Boost while the first runs is ignored; Return dismisses any hint that pauses play
		string script = "0.5 down mouse0\n0.5 mouse 900 384\n2 press Boost\n2.5 press Boost\n3 up mouse0\n";
		for (int t = 4; t < 400; t += 2) script += t + " press return\n";
		Game.Run(script, "Gameplay", 3);
		Assert.True(Squid.transform.position.x > 10 && Mathf.Abs(Squid.transform.position.y) < 3, "swam toward the mouse: " + Squid.transform.position);
		Assert.True(Camera.main.transform.position.x > 5, "the camera follows");
		Assert.Contains("[screen] 4:5", Screen());

		string said = Game.For(15);
		Assert.Single(Regex.Matches(said, @"\[sound\] boost\n"));
		Assert.Single(Regex.Matches(said, @"\[sound\] boostRecharge\n"));
		Assert.Contains("[screen] Boost Ready!\n", Screen());
		foreach (TentacleBase b in Squid.tentacleBases) b.tentaclesC[1].Damage(2); // each broken to one segment

		TextMesh timer = GameObject.Find("Timer").GetComponent<TextMesh>();
		for (int i = 0; i < 1000 && timer.text != "0:02"; i++) Game.For(0.5f);
		int before = ScoreKeeper.instance.scoresLevel.total, from = Game.output.GetStringBuilder().Length;
		Game.For(20);
		string end = Game.output.ToString().Substring(from);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("0:00", timer.text);
		Assert.True(timer.transform.localScale.x > 1.1f && timer.renderer.material.color.g < 1, "the last seconds pulse");
		Assert.Equal(3, Squid.GetTentacleCount());
		int score = before + 2500; // the "stubbs" bonus
		Assert.Equal(score, ScoreKeeper.instance.scoresLevel.total);
		Assert.Matches(@"\[portal\] game summary shown\n\[portal\] profile saved\n\[portal\] level log gameScore=" + score + " score=" + score + "\n", end);
		Assert.DoesNotContain("[error]", Game.output.ToString());
	}

	[Fact]
	public void Job05_TheSeaFloorAndTheWallsHoldTheSwimmingSquidIn()
	{
		// the mouse held below the squid, then far to its left: it comes to rest on the floor, then on the left wall
		Game.Run("0.2 down mouse0\n0.2 mouse 512 20\n3 mouse 10 384\n", "Gameplay", 0.2f);
		Vector3 low = Vector3.zero;
		for (int i = 0; i < 100; i++) { Game.For(0.1f); low = Vector3.Min(low, Squid.transform.position); }
		Assert.InRange(low.y, -18.6f, -18.4f); // the floor's top is at -20, the squid's radius 1.5
		Assert.InRange(low.x, -193.6f, -193.4f); // the wall's face is at -195
		Assert.DoesNotContain("[error]", Game.output.ToString());
	}

	[Fact]
	public void Job06_SandboxFromTheMenuShowsSandboxAndNeverTimesOutButNotOnTheWebBuild()
	{
		const string script = "1 hover Sandbox\n1.5 click Sandbox\n";
		Game.Reset(script);
		Levels.Build = EnumBuildTarget.EvvivanWeb;
		EngineHost.Run("MainMenu", 4);
		Assert.DoesNotContain("[level] Gameplay", Game.output.ToString());
		Assert.False(Global.use.isSandbox);

		string said = Game.Run(script, "MainMenu", 8);
		Assert.Contains("[level] Gameplay", said);
		Assert.True(Global.use.isSandbox);
		Assert.Contains("[screen] SANDBOX\n", Screen());
		Game.For(20);
		Assert.Contains("[screen] SANDBOX\n", Screen());
		Assert.DoesNotContain("level log", Game.output.ToString());
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Job07_EggsStickTwoASegmentThrowWithTheirDistanceAndCollectForScore()
	{
		// Throw at 2 s holds nothing (ignored); Return at 4 dismisses the egg hint; the eggs are thrown at 6
		Game.Run(SwimUp + "2 press Throw\n4 press return\n6 press Throw\n10 press return\n", "Gameplay", 1.2f);
		Egg[] eggs = Enumerable.Range(0, 3).Select(i => (Egg)Object.Instantiate(EggManager.use.prefabEgg, new Vector3(-60 - 5 * i, 300, 0), Quaternion.identity)).ToArray();
		Game.For(2.3f);
		Assert.Empty(EggManager.use.eggsOnSquid);
		Tentacle segment = Squid.tentacleBases[0].tentaclesC[3];
		int from = Game.output.GetStringBuilder().Length;
		foreach (Egg e in eggs) MoveTo(e, new Vector3(segment.transform.position.x, segment.transform.position.y, 0));
		Game.For(0.1f);
		Tentacle[] all = (Tentacle[])Object.FindObjectsOfType(typeof(Tentacle));
		Assert.Equal(3, EggManager.use.eggsOnSquid.Count);
		Assert.Equal(2, all.Max(t => t.stickyCount)); // the third egg finds the first segment full
		Assert.Contains("[sound] grabEgg", Game.output.ToString().Substring(from));

		Game.For(3.2f); // hint dismissed, then thrown
		Assert.All(eggs, e => Assert.Null(e.sticky.connectedTentacle));
		Assert.Empty(EggManager.use.eggsOnSquid);
		int score = ScoreKeeper.instance.scoresLevel.total;
		for (int i = 0; i < 3; i++) MoveTo(eggs[i], GameObject.Find("CollectorRight").transform.position + new Vector3(3 * i - 3, 0, 0));
		Game.For(2);
		Assert.All(eggs, e => Assert.True(!e));
		Assert.Equal(250 + 500 + 750, ScoreKeeper.instance.scoresLevel.total - score); // the collect combo x1, x2, x3
		Assert.NotNull(GameObject.Find("EggCollectPop(Clone)"));
		string screen = Screen();
		Assert.Matches(@"\[screen\] Egg Throw: \d+\.\dm!\n", screen);
		Assert.Contains("[screen] Egg Collect\n[screen] x3\n", screen);

		// an egg held beyond a segment that breaks comes free, and sticks again to what is left (Return at 10
		// closes the broken-tentacle hint)
		TentacleBase tb = segment.@base;
		Egg held = (Egg)Object.Instantiate(EggManager.use.prefabEgg, new Vector3(-60, 300, 0), Quaternion.identity);
		Game.For(1);
		MoveTo(held, Vector3.Scale(tb.tentaclesC[5].transform.position, new Vector3(1, 1, 0)));
		Game.For(0.1f);
		Assert.Same(tb.tentaclesC[5], held.sticky.connectedTentacle);
		tb.tentaclesC[4].Damage(10);
		Assert.Null(held.sticky.connectedTentacle);
		Assert.Equal(0, tb.stickyCount);
		Game.For(4);
		MoveTo(held, Vector3.Scale(tb.tentaclesC[2].transform.position, new Vector3(1, 1, 0)));
		Game.For(0.1f);
		Assert.Same(tb.tentaclesC[2], held.sticky.connectedTentacle);
		Assert.DoesNotContain("[error]", Game.output.ToString());
	}

	[Fact]
	public void Job08_SpawnPointsTheSquidEntersSpawnWhatTheIntensityAffordsAndDespawnOnExit()
	{
		Game.Run("", "Gameplay", 1);
		Spawnable[] old = (Spawnable[])Object.FindObjectsOfType(typeof(Spawnable));
		float room = Gameplay.use.intensityPlayer - Gameplay.use.intensitySpawned;
		MoveTo(Squid, new Vector3(0, 240, 0));
		Game.For(0.02f); // spawned on entry, at the point (they move off later)
		Spawnable[] made = ((Spawnable[])Object.FindObjectsOfType(typeof(Spawnable))).Except(old).ToArray();
		Assert.Equal(2, made.Length); // the points at (-30, 240) and (30, 240)
		Assert.All(made, s => Assert.Equal(s.spawnedFrom.transform.position, s.transform.position));
		Game.For(1.2f); // egg spawns sense triggers after their first second
		Assert.All(made, s => Assert.True(s.intensity <= room));
		Assert.All(made, s => Assert.Contains(s, Gameplay.use.spawned.Cast<Spawnable>()));

		MoveTo(Squid, new Vector3(0, 480, 0));
		Game.For(0.5f);
		Assert.All(made, s => Assert.True(!s));
		Assert.DoesNotContain(Gameplay.use.spawned.Cast<Spawnable>(), s => made.Contains(s));

		// back within 15 s: the emptied points stay inactive; 15 s after, they spawn again
		MoveTo(Squid, new Vector3(0, 240, 0));
		Game.For(0.02f);
		Assert.DoesNotContain((Spawnable[])Object.FindObjectsOfType(typeof(Spawnable)), s => s.transform.position.y == 240);
		MoveTo(Squid, new Vector3(150, 300, 0));
		Game.For(16);
		MoveTo(Squid, new Vector3(0, 240, 0));
		Game.For(0.02f);
		Assert.Contains((Spawnable[])Object.FindObjectsOfType(typeof(Spawnable)), s => s.transform.position.y == 240);
		Assert.DoesNotContain("[error]", Game.output.ToString());
	}

	[Fact]
	public void Job09_EelMoansAttacksAndDiesOnTheTentaclesForItsKillScore()
	{
		// key 3 brings an eel 7 away; it swims in the play plane at the waiting squid, into its tentacles
		Game.Run("0.2 press 3\n4 press return\n", "Gameplay", 1);
		EnemyEel eel = (EnemyEel)Object.FindObjectOfType(typeof(EnemyEel));
		Assert.Equal(EnemyAIState.Attack, eel.aiState);
		Assert.Equal(3, eel.health); // not hit yet
		int score = ScoreKeeper.instance.scoresLevel.total, eggs = Object.FindObjectsOfType(typeof(Egg)).Length, from = Game.output.GetStringBuilder().Length;
		Game.For(0.6f);
		string said = Game.output.ToString().Substring(from);
		Assert.Contains("[sound] eelMoan", Game.output.ToString());
		Assert.Equal(3, Regex.Matches(said, @"\[sound\] enemyHit\n").Count); // no hits after death
		Assert.Equal(2, Regex.Matches(said, @"\[sound\] enemyDied\n").Count); // the death sound, then the eel's own
		Assert.Equal(300, ScoreKeeper.instance.scoresLevel.total - score);
		Assert.Equal(1, RecordKeeper.instance.GetValue("Eels Destroyed"));
		Assert.True(Object.FindObjectsOfType(typeof(Egg)).Length > eggs, "dropped eggs");
		Assert.Contains("[screen] Eel Kill\n[screen] x1\n", Screen());
		Game.For(1.5f);
		Assert.True(!eel, "faded and gone");

		// once Return has closed the egg hint, two more wander far off: they keep moaning (every 1-4 s) and flap
		// once a 3-s swim cycle, at 2.5 s
		Game.For(2);
		Spawnable prefab = ((DebugSpawner)Object.FindObjectOfType(typeof(DebugSpawner))).prefabSpawns[2];
		foreach (float x in new[] { -150f, 150f }) Object.Instantiate(prefab, new Vector3(x, 300, 0), Quaternion.identity);
		from = Game.output.GetStringBuilder().Length;
		Game.For(8);
		said = Game.output.ToString().Substring(from);
		Assert.True(Regex.Matches(said, @"\[sound\] eelMoan\n").Count >= 4, "each moans at least twice");
		Assert.Equal(4, Regex.Matches(said, @"\[sound\] eelFlap\n").Count);
		Assert.DoesNotContain("[error]", Game.output.ToString());
	}

	[Fact]
	public void Job10_UrchinBreaksASegmentThatTwitchesAndFadesCollectorRestoresOnceAndRedEggsGrowTips()
	{
		Game.Run(SwimUp + "4 press return\n11 press return\n", "Gameplay", 3);
		TentacleBase tb = Squid.tentacleBases[0];
		Tentacle segment = tb.tentaclesC[4];
		Vector3 along = tb.tentaclesC[5].transform.position - tb.tentaclesC[3].transform.position;
		Vector3 outward = segment.transform.position - Squid.transform.position;
		outward = (outward - Vector3.Project(outward, along)).normalized;
		// the urchin (radius 4) touches this segment only; then the squid is clear of it again
		Transform urchin = GameObject.Find("Urchin").transform;
		Vector3 home = urchin.position;
		urchin.position = segment.transform.position + outward * 4.55f;
		int from = Game.output.GetStringBuilder().Length;
		Game.For(0.1f);
		Assert.Contains("[sound] breakTentacle", Game.output.ToString().Substring(from));
		Assert.Equal(20, Squid.GetTentacleCount());
		Assert.NotNull(segment.GetComponent<TentacleBroken>());
		urchin.position = home;
		Assert.Contains("[screen] Tentacle Broken!", Screen());
		Assert.Equal(0, Time.timeScale);

		Vector3 was = segment.transform.position;
		Game.For(2); // Return at 4 s, the hint fades for 1 s: play goes on; the piece twitches half a second later
		Assert.Equal(1, Time.timeScale);
		// the urchin against another segment of the broken-off piece breaks nothing more
		urchin.position = segment.next.next.transform.position + outward * 4.55f;
		from = Game.output.GetStringBuilder().Length;
		Game.For(0.05f);
		urchin.position = home;
		Assert.Equal(20, Squid.GetTentacleCount());
		Assert.DoesNotContain("[error]", Game.output.ToString().Substring(from));
		Game.For(0.65f); // the piece twitches and fades
		Assert.True((segment.transform.position - was).magnitude > 5, "twitches");
		Assert.True(segment.tentacleSkin.renderer.material.color.r < 0.9f, "fades");
		Game.For(1.2f);
		Assert.True(!segment);

		// restored to ten a tentacle at a collector, then six white (red-pool) eggs collected there grow one more
		Egg[] eggs = Enumerable.Range(0, 7).Select(i => (Egg)Object.Instantiate(EggManager.use.prefabEgg, new Vector3(150, 300 + 3 * i, 0), Quaternion.identity)).ToArray();
		Vector3 collector = GameObject.Find("CollectorLeft").transform.position;
		MoveTo(Squid, collector);
		Game.For(1.1f);
		Assert.Equal(30, Squid.GetTentacleCount());
		for (int i = 0; i < 6; i++) MoveTo(eggs[i], collector + new Vector3(2 * i - 5, 5, 0));
		Game.For(2);
		Assert.Equal(33, Squid.GetTentacleCount());
		Assert.Contains("[screen] Tentacles Extended!\n", Screen());
		// an egg on a grown tip does not stick
		Tentacle tip = tb.tentaclesC[10];
		MoveTo(eggs[6], new Vector3(tip.transform.position.x, tip.transform.position.y, 0));
		Game.For(0.1f);
		Assert.Null(eggs[6].sticky.connectedTentacle);

		MoveTo(Squid, new Vector3(0, 100, 0));
		Game.For(0.1f);
		MoveTo(Squid, GameObject.Find("CollectorLeft").transform.position);
		Game.For(0.1f);
		Assert.Single(Regex.Matches(Screen(), @"\[screen\] Tentacles Restored!\n"));
		Assert.DoesNotContain("[error]", Game.output.ToString());
	}
}
