using UnityEngine;

// The Prototypes level: the designers' test set-ups side by side.
public static partial class Levels {
	static void BuildPrototypes() {
		Persistent();
		Obj("Messenger").AddComponent<Messenger>();
		MainCamera(V(0, 20, -80));
		Obj("Mouse3D").AddComponent<Mouse3D>();

		// ball colours; a 10x10 grid of copies falls into the catcher below it
		PolarityManager polarity = Obj("PolarityManager").AddComponent<PolarityManager>();
		polarity.types = new DataBall[] {
			Ball("Red", Color.red), Ball("Green", Color.green), Ball("Blue", Color.blue), Ball("Yellow", Color.yellow) };
		Tentacle sticky = StickyTentacle("StickyTentacle", V(-40, 0));
		GameObject ball = Obj("Ball", null, V(0, 30));
		Rend(ball);
		Body(ball, 1, 0, true);
		Sphere(ball, 1);
		ball.AddComponent<BallTest>().connectedTentacle = sticky; // held balls are the ones a catcher takes
		Obj("CopyTest").AddComponent<CopyTest>().source = ball.GetComponent<BallTest>();
		GameObject catcher = Obj("Catcher", null, V(22, 0));
		Rend(catcher);
		Box(catcher, V(60, 4, 10), true);
		CatcherTest catcherTest = catcher.AddComponent<CatcherTest>();
		catcherTest.debugDisplay = Text(Obj("CatcherText", catcher, V(0, -4)), "Collector");
		catcherTest.color = new Color(1, 1, 1, 0.3f);

		// a ball that sticks to a tentacle, and one that sticks until Jump releases it
		GameObject stick = Obj("StickyBall", null, V(-40, 3));
		Body(stick, 1, 0, true);
		Sphere(stick, 0.5f);
		ConfigurableJoint joint = stick.AddComponent<ConfigurableJoint>();
		joint.xMotion = joint.yMotion = joint.zMotion = ConfigurableJointMotion.Free;
		stick.AddComponent<StickyTest>();
		StickyTentacle("ReleaseTentacle", V(-50, 0));
		GameObject release = Obj("ReleaseBall", null, V(-50, 3));
		Body(release, 1, 0, true);
		Sphere(release, 0.5f);
		release.AddComponent<StickyPlusRelease>();

		// the eel steered by the axes, its tail chain, and a body that follows it
		GameObject eel = Obj("Eel", null, V(-80, 20));
		eel.transform.rotation = Quaternion.Euler(0, 90, 0); // swims along its forward in the play plane
		Body(eel, 100, 2);
		Sphere(eel, 1);
		eel.AddComponent<Eel>();
		eel.AddComponent<EelTail>();
		GameObject seg = eel;
		for (int i = 0; i < 3; i++) seg = Obj("EelSegment" + i, seg, V(0, 0, -2));
		GameObject follower = Obj("EelFollower", null, V(-88, 20));
		Body(follower, 1, 1);
		follower.AddComponent<EelTailFollow>().follow = eel.transform;

		// movement tests
		GameObject squid = Obj("SquidMovementTest", null, V(-20, 40));
		Body(squid, 1, 1);
		Sphere(squid, 1.5f);
		squid.AddComponent<SquidMovementTest>();
		Obj("SquidOld", null, V(40, 40)).AddComponent<SquidOld>();
		GameObject mover = Obj("RandomMover", null, V(60, 20));
		Rend(mover);
		mover.AddComponent<TestRandomMovement>();
		GameObject gravity = Obj("GravityBall", null, V(80, 550));
		Body(gravity, 1, 1);
		Sphere(gravity, 1);
		gravity.AddComponent<GravityTest>();
		GameObject fish = Obj("SineFish", null, V(-60, 60));
		Transform tail0 = Obj("SineTail0", fish, V(0, 0, -1)).transform;
		Transform tail1 = Obj("SineTail1", tail0.gameObject, V(0, 0, -1)).transform;
		fish.AddComponent<SimpleSineMove>().tailTransforms = new Transform[] { tail0, tail1 };
		GameObject idle = Obj("IdleField", null, V(10, 60));
		Anim(idle, new AnimationClip("idle", 2));
		idle.AddComponent<AnimationScalarTimeYay>();

		// sound: beat tracks played through a GameSounds, and the music manager
		Beat[] beats = new Beat[6];
		string[] names = new string[beats.Length * 2];
		for (int i = 0; i < beats.Length; i++) {
			beats[i] = new Beat();
			beats[i].BPM = 30 + 10 * i;
			beats[i].delay = i * 0.25f;
			beats[i].sounds = new AudioClip[] { Clip(names[2 * i] = "beat" + i + "a", 0.3f), Clip(names[2 * i + 1] = "beat" + i + "b", 0.3f) };
		}
		GameObject sounds = Obj("GameSounds");
		GameSounds gameSounds = sounds.AddComponent<GameSounds>();
		gameSounds.player = Sounds(sounds, names);
		gameSounds.underwaterLoop = Source(Obj("UnderwaterLoop", sounds));
		Obj("BeatManager").AddComponent<BeatManager>().beats = beats;
		GameObject manager = Obj("MusicManager");
		MusicManager musicManager = manager.AddComponent<MusicManager>();
		musicManager.audioC = Source(manager);
		musicManager.song = new AudioClip[] { Clip("song1", 60), Clip("song2", 60) };

		// an enemy with the editor's stat display (it removes itself in play)
		GameObject angler = Obj("Angler", null, V(100, 40));
		EnemyAngler anglerEnemy = angler.AddComponent<EnemyAngler>();
		anglerEnemy.enemyName = "Angler";
		anglerEnemy.enemyNamePlural = "Anglers";
		Obj("EggSpawn", angler).AddComponent<EnemyEggSpawn>();
		angler.AddComponent<EnemyDebug>();
	}

	static DataBall Ball(string name, Color color) {
		DataBall b = new DataBall();
		b.name = name;
		b.color = color;
		return b;
	}

	static Tentacle StickyTentacle(string name, Vector3 pos) {
		GameObject go = Obj(name, null, pos, "Tentacle");
		Body(go).isKinematic = true; // held in place
		Sphere(go, 0.5f);
		return go.AddComponent<Tentacle>();
	}
}
