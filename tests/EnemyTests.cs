using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Counts the enemy and egg messages the game sends.</summary>
public class Heard : MonoBehaviour
{
	public int died, damaged, attacks, eggsDestroyed;
	public MessageEnemyDied lastDied;
	public Tentacle broken;
	public Color brokenColor;
	public void Awake() { foreach (string c in new[] { "enemy", "gameplay", "squidy" }) Messenger.use.Listen(c, this); }
	void _EnemyDied(MessageEnemyDied m) { died++; lastDied = m; }
	void _EnemyDamaged() { damaged++; }
	void _EnemyAttack() { attacks++; }
	void _EggDestroyed() { eggsDestroyed++; }
	void _TentacleSegmentBroken(MessageTentacleSegmentBroken m)
	{
		if (broken) return;
		broken = m.tentacle;
		brokenColor = broken.tentacleSkin.renderer.materials[0].color;
	}
}

// Job 9 (and 7, 10 where enemies meet eggs and tentacles): the example's enemy prefabs, placed in the Gameplay level.
public class EnemyTests
{
	// The squid waits at the origin, its three tentacles trailing along -z (or swims up first: they trail in the plane).
	static Heard Start(string script = "")
	{
		Game.Run(script, "Gameplay", 3);
		return new GameObject("Heard").AddComponent<Heard>();
	}

	// As the debug spawner does: a clone of the level's spawnable.
	static T Place<T>(Vector3 at) where T : Component
	{
		DebugSpawner spawner = (DebugSpawner)Object.FindObjectOfType(typeof(DebugSpawner));
		Spawnable prefab = spawner.prefabSpawns.First(s => s.GetComponent<T>() != null);
		return ((Spawnable)Object.Instantiate(prefab, at, Quaternion.identity)).GetComponent<T>();
	}

	static int Score { get { return ScoreKeeper.instance.scoresLevel.total; } }

	static string Since(int from) { return Game.output.ToString().Substring(from); }

	[Fact]
	public void JellyPicksItsActionByWhatIsNearAndEatsTheEggItCollects()
	{
		Heard heard = Start();
		Egg egg = Place<Egg>(new Vector3(0, 200, 0));
		Game.For(2.5f); // announced, thrown apart and settled
		Assert.Contains(egg, EggManager.use.eggsActive.Cast<Egg>());
		EnemyJelly eater = Place<EnemyJelly>(egg.transform.position + new Vector3(3, 0, 0));
		EnemyJelly shy = Place<EnemyJelly>(new Vector3(0, 10, 0));
		EnemyJelly alone = Place<EnemyJelly>(new Vector3(100, 300, 0));
		Game.For(0.04f);
		Assert.Equal(EnemyAIState.CollectOrb, eater.aiState);
		Assert.Equal(EnemyAIState.Flee, shy.aiState);
		Assert.Equal(EnemyAIState.Idle, alone.aiState);

		for (int i = 0; i < 30 && egg; i++) Game.For(0.1f);
		Assert.True(!egg);
		Assert.NotNull(GameObject.Find("EggDestroyPop(Clone)"));
		Game.For(1);
		Assert.True(shy.transform.position.magnitude > 12, "the jelly fled from the squid");
		Assert.Equal(new Vector3(100, 300, 0), alone.transform.position);
		Assert.Equal(1, heard.eggsDestroyed);
		Assert.DoesNotContain(egg, EggManager.use.eggsActive.Cast<Egg>());
	}

	[Fact]
	public void JellyWithFriendsChargesTheSquidAndBreaksTentacles()
	{
		Heard heard = Start(GameplayTests.SwimUp);
		// two friends near it, the squid 19 ahead along its tentacles
		Vector3 at = Gameplay.use.activeSquid.transform.position + new Vector3(0.5f, -19, 0);
		Place<EnemyJelly>(at + new Vector3(15, 0, 0));
		Place<EnemyJelly>(at - new Vector3(15, 0, 0));
		EnemyJelly jelly = Place<EnemyJelly>(at);
		jelly.transform.forward = Vector3.up; // facing the squid
		jelly.preattackFlashTime = 0.3f; // turns DoesDamage before it charges
		jelly.damage = 1.5f;             // one bite breaks a segment
		int from = Game.output.ToString().Length;
		Game.For(0.04f);
		Assert.Equal(EnemyAIState.Attack, jelly.aiState);
		Game.For(0.6f);
		Assert.Equal("DoesDamage", jelly.tag);
		Game.For(1.5f);

		Assert.Equal(1, heard.attacks);
		Assert.Contains("[sound] jellyAttack", Since(from));
		Assert.Equal(-0.5f, heard.broken.health, 3);
		Color c = heard.brokenColor;
		Assert.True(c.r > 0 && c.g == 0 && c.b == 0, "all damage red: " + c);
		Assert.NotNull(heard.broken.GetComponent<TentacleBroken>());
		Assert.Null(heard.broken.@base);
		Assert.True(Gameplay.use.activeSquid.GetTentacleCount() < 24);
		Assert.Contains("[sound] breakTentacle", Since(from));
		Assert.Equal(0, heard.died);
	}

	[Fact]
	public void CrabSnipTurnsItsClawsToDoesDamageAndBack()
	{
		Heard heard = Start();
		EnemyCrab crab = Place<EnemyCrab>(new Vector3(0, 0.9f, 0)); // the squid within snipDistance, claws clear of the tentacles
		int from = Game.output.ToString().Length;
		Game.For(0.5f); // warning flashes
		Assert.All(crab.claws, c => Assert.Equal("ReceivesDamage", c.tag));
		Assert.Equal(0, heard.attacks);
		Game.For(0.7f);
		Assert.All(crab.claws, c => Assert.Equal("DoesDamage", c.tag));
		Assert.Equal(1, heard.attacks);
		Assert.Contains("[sound] crabAttack", Since(from));
		Game.For(0.6f); // 90% of the 0.8 s snap clip has passed
		Assert.All(crab.claws, c => Assert.Equal("ReceivesDamage", c.tag));
		Assert.Equal(0, heard.damaged);
	}

	[Fact]
	public void TentaclesDamageAJellyToDeathOnceItDropsEggsScoresAndFades()
	{
		Heard heard = Start();
		int eggs = Object.FindObjectsOfType(typeof(Egg)).Length, score = Score, from = Game.output.ToString().Length;
		// placed among the segments of all three tentacles: more hits than its 3 health
		EnemyJelly jelly = Place<EnemyJelly>(new Vector3(0, 0, -6));
		Game.For(0.02f);

		Assert.Equal(3, heard.damaged);
		Assert.Equal(1, heard.died);
		Assert.Equal("tentacle", heard.lastDied.type);
		Assert.NotNull(heard.lastDied.source.GetComponent<Tentacle>());
		Assert.Equal(100, Score - score);
		Egg[] all = (Egg[])Object.FindObjectsOfType(typeof(Egg));
		Assert.InRange(all.Length - eggs, 1, 2); // EggSpawn0 always, EggSpawn1 by chance
		Assert.Contains(all, e => (e.transform.position - new Vector3(0, 0.5f, 0)).magnitude < 0.1f);
		string said = Since(from);
		Assert.Contains("[sound] enemyHit", said);
		Assert.Contains("[sound] jellyDied", said);

		Game.For(0.5f);
		Assert.True(jelly, "still fading");
		Game.For(1);
		Assert.True(!jelly);
		Assert.Equal(1, heard.died);
	}

	[Fact]
	public void CollectorKillsScoreTwoAndAHalfAtHeavenFiveElsewhere()
	{
		Heard heard = Start();
		int score = Score;
		Place<EnemyJelly>(GameObject.Find("CollectorHeaven").transform.position);
		Game.For(0.02f);
		Assert.Equal(1, heard.died);
		Assert.Equal("collector", heard.lastDied.type);
		Assert.Equal(250, Score - score);

		score = Score;
		Place<EnemyCrab>(GameObject.Find("CollectorLeft").transform.position);
		Game.For(0.02f);
		Assert.Equal(2, heard.died);
		Assert.Equal("left", heard.lastDied.source.GetComponent<Collector>().id);
		Assert.Equal(1000, Score - score);
	}
}

