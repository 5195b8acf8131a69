using System.Linq;
using Xunit;

// Each tentacle segment is listed once.
public class TentacleTests
{
	[Fact]
	public void GrownBaseListsEightSegmentsAndACollectorFillsEachBaseToTen()
	{
		// The squid swims down-left into the left collector at (-30, -10).
		Game.Run("0.5 axis Horizontal -1\n0.5 axis Vertical -0.33\n3 screen\n", "Gameplay", 0.5f);
		float[] eighths = { 0, 1 / 8f, 2 / 8f, 3 / 8f, 4 / 8f, 5 / 8f, 6 / 8f, 7 / 8f };
		foreach (TentacleBase tb in Gameplay.use.activeSquid.tentacleBases)
			Assert.Equal(eighths, tb.tentacles.Cast<Tentacle>().Select(t => t.position));
		string output = Game.For(3);
		foreach (TentacleBase tb in Gameplay.use.activeSquid.tentacleBases)
			Assert.Equal(10, tb.tentacles.Count);
		Assert.Contains("[screen] Tentacles Restored!", output);
	}
}
