using UnityEngine;
using Xunit;

// The game's framework classes, as the Gameplay level uses them (quality: JobTests.Job04).
public class FrameworkTests
{
	// Drops an egg of that colour into the left collector; runs until the collector has taken it.
	static void CollectEgg(Color color)
	{
		Egg egg = (Egg)Object.Instantiate(EggManager.use.prefabEgg, GameObject.Find("CollectorLeft").transform.position, Quaternion.identity);
		egg.color = color;
		for (int i = 0; i < 500 && egg; i++) Game.For(0.02f);
		Assert.False(egg);
	}

	[Fact]
	public void CollectedEggSoundsPopThenCollectAndItsHueGivesRedAndBlue()
	{
		Game.Run("", "Gameplay", 1);
		CollectEgg(new Color(1, 1, 0)); // yellow: hue 60
		// GameSounds._EggCollected runs as a coroutine: the collect sound follows the pop 0.1 s later.
		Assert.Contains("[sound] pop", Game.output.ToString());
		Assert.DoesNotContain("[sound] collectEgg", Game.output.ToString());
		Assert.Contains("[sound] collectEgg", Game.For(0.2f));
		Assert.Equal((120, 60), (Gameplay.use.totalRed, Gameplay.use.totalBlue));
		CollectEgg(Color.blue); // hue 240: red 240 - 180 = 60, blue 120
		Assert.Equal((180, 180), (Gameplay.use.totalRed, Gameplay.use.totalBlue));
	}

	[Fact]
	public void NoArgumentHandlersAreCalledAndAnEndedGamesListenersSkipped()
	{
		Game.Run("2 press Throw\n", "Gameplay", 0.5f);
		Egg egg = (Egg)Object.Instantiate(EggManager.use.prefabEgg, new Vector3(0, 20), Quaternion.identity);
		Game.For(1.2f); // its collisions are on after a second
		// It drifts onto a tentacle segment, which holds it; then it is thrown.
		egg.transform.position = ((Tentacle)Gameplay.use.activeSquid.tentacleBases[0].tentacles[3]).transform.position;
		Game.For(0.2f);
		Assert.Single(EggManager.use.eggsOnSquid);
		// MessageEggsDetached reaches EggManager._EggsDetached(msg) and GameSounds._EggsDetached().
		Assert.DoesNotContain("[error]", Game.For(0.4f));
		Assert.Empty(EggManager.use.eggsOnSquid);
		// Global._NewGame() counts each game.
		Assert.Equal(1, Evvivan.instance.profile.GetInt("_games_played_sameversion", 0));

		// A new game: the first game's listeners are destroyed and must not hear its messages.
		Gameplay first = Gameplay.use;
		int firstRed = first.totalRed;
		Global.use.FlowGame();
		Game.For(1);
		Assert.Equal(2, Evvivan.instance.profile.GetInt("_games_played_sameversion", 0));
		CollectEgg(new Color(1, 1, 0));
		Assert.Equal(firstRed, first.totalRed);
		Assert.DoesNotContain("[error]", Game.output.ToString());
	}
}
