/*
 * Builds the Gameplay level in code: it creates objects, attaches components, fills their
 * inspector values and hands the prefabs it makes to the managers that use them. BuildGameplay
 * runs top to bottom in this order: persistent objects and camera, then prefabs (tentacle, squid,
 * eggs, shared enemy parts, enemies), then collectors, gameplay and hints, eggs, score, HUD,
 * sound, and last the world geometry. The static fields deathParticles, warningParticles and
 * damageOnParticles are shared state. BuildGameplay fills them before any enemy prefab is built,
 * and EnemyPrefab copies them into each enemy's visuals. Each helper below builds one object and
 * returns the component its caller goes on to configure.
 */
using System.Collections.Generic;
using UnityEngine;

// The Gameplay level: the world runs from the sea floor (y -20) up to the surface (y 600); the squid
// starts at the origin, collectors wait on both sides of it and "heaven" is at the top.
public static partial class Levels {
	/// <summary>
	/// Sounds turns each name into one 0.5 s clip in this order, so the 19 names become clip
	/// indices 0 to 18 of the GameSounds player.
	/// </summary>
	static readonly string[] gameSoundNames = {
		"breakTentacle", "enemyHit", "enemyDied", "jellyDied", "jellyAttack", "anglerAttack", "crabAttack",
		"clamAttack", "eelMoan", "seaDragonMoan", "eelFlap", "seaDragonFlap", "grabEgg", "pop", "collectEgg",
		"genericHit", "swish", "boost", "boostRecharge" };

	// enemy parts that every enemy prefab shares
	static EnemyDeathParticles deathParticles;
	/// <summary>
	/// warningParticles is a one-shot burst that emits, while damageOnParticles is an emitter
	/// prefab that does not emit.
	/// </summary>
	static ParticleEmitter warningParticles, damageOnParticles;

	static void BuildGameplay() {
		// Creates the global, portal and quality objects only if an earlier level has not already
		// made them.
		Persistent();
		Obj("Messenger").AddComponent<Messenger>();
		Camera cam = MainCamera(V(0, 0, -30));
		cam.gameObject.AddComponent<GameCamera>();
		PostProcessing post = cam.gameObject.AddComponent<PostProcessing>();
		// Every option object is created so that none is left null, but only the glow effect is
		// switched on.
		post.edgeDetectionOptions = new EdgeDetectionOptions();
		post.glowOptions = new GlowOptions();
		post.depthOfFieldOptions = new DepthOfFieldOptions();
		post.screenBlurOptions = new ScreenBlurOptions();
		post.textureBlendOptions = new TextureBlendOptions();
		post.glowEffect = true;

		// prefabs
		Obj("Prefabs").AddComponent<Prefabs>().tentacle = TentaclePrefab();
		Squid squid = SquidPrefab();
		Egg egg = EggPrefab("Egg", 0).GetComponent<Egg>();
		// Intensity 1 makes EggPrefab add a Spawnable, and this GetComponent depends on that; the
		// plain Egg above is built with intensity 0 and has none.
		Spawnable eggSpawn = EggPrefab("EggSpawn", 1).GetComponent<Spawnable>();
		// These three fields must be set before JellyPrefab, CrabPrefab and EelPrefab run, because
		// EnemyPrefab reads them into each enemy's EnemyVisuals; moving them later would leave
		// those references null.
		deathParticles = DeathParticlesPrefab();
		// Burst's animator is thrown away and only the emitting one-shot emitter is kept as the
		// attack warning.
		warningParticles = Burst(Prefab("AttackWarning"), true, out _);
		damageOnParticles = ParticlesPrefab("DamageOn");
		Spawnable jelly = JellyPrefab(), crab = CrabPrefab(), eel = EelPrefab();

		SpecialEffectsManager effects = Obj("SpecialEffectsManager").AddComponent<SpecialEffectsManager>();
		// The bubbles are not emitting here; Particles halves each maximum for the minimum, giving
		// size 0.25 to 0.5, energy 1 to 2 and emission 5 to 10.
		effects.bubbleEmitter = Particles(Obj("Bubbles", effects.gameObject), false, 0.5f, 2);
		Obj("Mouse3D").AddComponent<Mouse3D>();

		// collectors: two on the floor either side of the start, "heaven" at the surface
		Collector left = Collecting("CollectorLeft", "left", V(-30, -10), 8);
		// The two floor collectors sit at x ±30, y -10 with radius 8, and only these two are given
		// to EggManager as collectorsLower.
		Collector right = Collecting("CollectorRight", "right", V(30, -10), 8);
		// Heaven sits 20 below the surface at y 580, with a radius of 20 instead of 8.
		Collecting("CollectorHeaven", "heaven", V(0, 580), 20);

		GameObject gameplay = Obj("Gameplay");
		HeightMonitor height = gameplay.AddComponent<HeightMonitor>();
		Gameplay game = gameplay.AddComponent<Gameplay>();
		game.prefabSquid = squid;
		game.heightMonitor = height;
		game.prefabEggSpawn = eggSpawn;
		GUISkin skin = new GUISkin();
		// The three hint prefabs share this one skin and this one rect, a 400 by 300 box at screen
		// offset 312, 234.
		Rect box = new Rect(312, 234, 400, 300);
		GameObject hint = Prefab("HintEgg");
		HintEgg hintEgg = hint.AddComponent<HintEgg>();
		hintEgg.skin = skin; hintEgg.rect = box;
		game.prefabHintEgg = hintEgg;
		hint = Prefab("HintTentacleBreak");
		HintTentacleBreak hintBreak = hint.AddComponent<HintTentacleBreak>();
		hintBreak.skin = skin; hintBreak.rect = box;
		game.prefabHintTentacle = hintBreak;
		hint = Prefab("HintStubby");
		HintStubby hintStubby = hint.AddComponent<HintStubby>();
		hintStubby.skin = skin; hintStubby.rect = box;
		game.prefabHintStubby = hintStubby;
		HintMovement hintMove = Obj("HintMovement").AddComponent<HintMovement>();
		// The movement hint keeps the same skin but gets its own lower, 100-high rect.
		hintMove.skin = skin; hintMove.rect = new Rect(312, 600, 400, 100);

		EggManager eggs = Obj("EggManager").AddComponent<EggManager>();
		eggs.prefabEgg = egg;
		eggs.prefabEggCollect = PopPrefab("EggCollectPop");
		eggs.prefabEggDestroy = PopPrefab("EggDestroyPop");
		eggs.collectorsLower = new Collector[] { left, right };

		// score: the keeper's combos (named for the HUD) and game-over bonuses
		ScoreKeeper keeper = Obj("ScoreKeeper").AddComponent<ScoreKeeper>();
		// Each combo pairs a type key with the name the HUD shows for it.
		keeper.combos = new List<ScoreCombo> {
			Combo("pickup", "Egg Grab"), Combo("collect", "Egg Collect"), Combo("jellyfish", "Jelly Kill"),
			Combo("crab", "Crab Kill"), Combo("eel", "Eel Kill") };
		// Six bonuses, ranging from 10000 points down to 1 for "noscore".
		keeper.bonuses = new ScoreKeeper.BonusPoints[] {
			Bonus("hatchery", 10000), Bonus("terror", 10000), Bonus("trickster", 5000),
			Bonus("tentacles", 5000), Bonus("stubbs", 2500), Bonus("noscore", 1) };
		GameObject scoring = Obj("ScoreManager");
		scoring.AddComponent<ScoreManager>().textTest = PopupPrefab();
		Obj("RecordKeeper").AddComponent<RecordKeeper>();
		ScoreUI ui = Obj("ScoreUI").AddComponent<ScoreUI>();
		ui.styleOverallScore = Style(300, 40);
		ui.styleComboName = Style(200, 30);
		ui.styleComboMultiplier = Style(60, 30);
		ui.styleComboScore = Style(100, 30);

		// HUD text, kept off to the side of the world (where a HUD camera would look)
		TextTicker ticker = Obj("TextTicker", null, V(1000, 0)).AddComponent<TextTicker>();
		ticker.textEventPrefab = TextEventPrefab();
		ticker.tickerAnchor = TextTickerAnchor.TopCenter;
		// The ticker text starts 3 units above the ticker object's own spot at (1000, 0).
		ticker.startPosition = V(1000, 3);
		GameObject timer = Obj("Timer", null, V(1000, 5));
		Text(timer, "5:00");
		// 300 seconds is the 5 × 60 shown by the "5:00" starting text.
		timer.AddComponent<Timer>().gameLength = 300;

		// sound and music
		GameObject sounds = Obj("GameSounds");
		GameSounds gameSounds = sounds.AddComponent<GameSounds>();
		gameSounds.player = Sounds(sounds, gameSoundNames);
		// The underwater loop uses the Music helper, so it loops and plays on awake just like the
		// two music tracks.
		gameSounds.underwaterLoop = Music(Obj("UnderwaterLoop", sounds), "underwaterLoop");
		GameMusic music = Obj("GameMusic").AddComponent<GameMusic>();
		music.calm = Music(Obj("MusicCalm", music.gameObject), "musicCalm");
		music.angry = Music(Obj("MusicAngry", music.gameObject), "musicAngry");

		// the squid's surroundings: triggers that follow it, spawn points, the floor and walls
		PlayerZone("PlayerEnter", 40);
		// Both zones start at the origin, and the enter radius of 40 is smaller than the exit
		// radius of 90. Each zone's tag is the same string as its name.
		PlayerZone("PlayerExit", 90);
		GameObject points = Obj("SpawnPoints");
		// Floor-level points spawn eggs, jellies and crabs. The higher points swap the crab for
		// the eel.
		Spawnable[] low = { eggSpawn, jelly, crab }, high = { eggSpawn, jelly, eel };
		// Rows at y 0, 60, …, 480 (nine rows) times four columns give 36 spawn points, and only
		// the y 0 row gets the low set.
		for (int y = 0; y <= 480; y += 60)
			foreach (float x in new float[] { -60, -30, 30, 60 }) {
				GameObject point = Obj("SpawnPoint", points, V(x, y));
				Sphere(point, 1, true);
				point.AddComponent<SpawnPoint>().prefabSpawns = y == 0 ? low : high;
			}
		// The debug spawner is given all four spawnables, including the eel that the floor row
		// lacks.
		Obj("DebugSpawner").AddComponent<DebugSpawner>().prefabSpawns = new Spawnable[] { jelly, crab, eel, eggSpawn };
		// The floor box is centred at y -25 and is 10 high, so its top face lies at y -20, the sea
		// floor.
		Terrain("SeaFloor", V(0, -25), V(1000, 10, 100));
		// Each wall is 1000 high and centred at y 300, so it spans y -200 to 800, past the surface
		// at 600; the two walls stand at x ±200.
		Terrain("WallLeft", V(-200, 300), V(10, 1000, 100));
		Terrain("WallRight", V(200, 300), V(10, 1000, 100));
		// The urchin sits at x -120 near the floor and has a solid, non-trigger sphere of radius 4
		// with a TentacleBreaker.
		GameObject urchin = Obj("Urchin", null, V(-120, -15));
		Sphere(urchin, 4);
		urchin.AddComponent<TentacleBreaker>();
		ModulateColor modulate = Obj("ModulateColor").AddComponent<ModulateColor>();
		modulate.colors = new Color[] { new Color(0.2f, 0.4f, 0.8f), new Color(0.1f, 0.6f, 0.6f), new Color(0.4f, 0.2f, 0.7f) };
		// The three colours are passed with 4 seconds given per colour change.
		modulate.colorChangeDuration = 4;
	}

	/// <summary>
	/// Wraps a 60 s clip in a looping AudioSource that plays on awake.
	/// </summary>
	static AudioSource Music(GameObject go, string clip) {
		AudioSource s = Source(go, Clip(clip, 60));
		s.loop = true;
		s.playOnAwake = true;
		return s;
	}

	static ScoreCombo Combo(string type, string name) {
		ScoreCombo c = new ScoreCombo();
		c.type = type;
		c.name = name;
		return c;
	}

	static ScoreKeeper.BonusPoints Bonus(string name, int points) {
		ScoreKeeper.BonusPoints b = new ScoreKeeper.BonusPoints();
		b.name = name;
		b.points = points;
		return b;
	}

	/// <summary>
	/// Builds a collector tagged "Collector" at the given position with a trigger sphere of the
	/// given radius and a white renderer. It also adds the Collector with its id, an EggMagnet and
	/// a CollectionTrigger, and returns the Collector so the caller can list it.
	/// </summary>
	static Collector Collecting(string name, string id, Vector3 pos, float radius) {
		GameObject go = Obj(name, null, pos, "Collector");
		Sphere(go, radius, true);
		Rend(go);
		Collector c = go.AddComponent<Collector>();
		c.id = id;
		go.AddComponent<EggMagnet>();
		go.AddComponent<CollectionTrigger>();
		return c;
	}

	/// <summary>
	/// The default Rigidbody (mass 1, no drag, no gravity) is added because Unity only reports
	/// trigger contacts when at least one of the two colliders has a rigidbody.
	/// </summary>
	static void PlayerZone(string tag, float radius) {
		GameObject go = Obj(tag, null, Vector3.zero, tag);
		Sphere(go, radius, true);
		Body(go);
		go.AddComponent<PlayerTrigger>();
	}

	static void Terrain(string name, Vector3 pos, Vector3 size) {
		GameObject go = Obj(name, null, pos);
		// Putting the object on LayerTerrain makes the crab and eel masks (1 << 8) hit these
		// boxes. No renderer is added, so terrain is invisible.
		go.layer = LayerTerrain;
		Box(go, size);
	}

	//---- the squid: body, movement, lights, wake, boost, three tentacle bases (ScoreManager's "stubbs" bonus is all three at one segment), and the ambience that follows it

	static Squid SquidPrefab() {
		GameObject go = Prefab("Squid", "SquidHead");
		// A mass of 1 and drag of 1 slow the squid when nothing pushes it; this body is also given
		// to DustParticles further down.
		Rigidbody body = Body(go, 1, 1);
		Sphere(go, 1.5f);
		Squid squid = go.AddComponent<Squid>();
		go.AddComponent<SquidMovement>();
		SquidLights lights = go.AddComponent<SquidLights>();
		lights.lightSquid = Lamp(Obj("LightSquid", go), new Color(0.4f, 0.7f, 1f));
		// The world light is offset 60 up and 60 back (z -60) from the squid, while the squid
		// light sits at its centre.
		lights.lightWorld = Lamp(Obj("LightWorld", go, V(0, 60, -60)), new Color(0.6f, 0.8f, 1f));
		GameObject ray = Obj("GodRay", go);
		lights.godray = Rend(ray);
		ray.AddComponent<GodRay>().target = go.transform;
		go.AddComponent<SquidWake>().wakeEmitter = Particles(Obj("Wake", go));

		// The boost object sits 1.5 behind the squid on z, matching the gap the tentacle segments
		// use.
		GameObject boostGo = Obj("SquidBoost", go, V(0, 0, -1.5f));
		GameObject wake = Obj("BoostWake", boostGo);
		SquidBoost boost = boostGo.AddComponent<SquidBoost>();
		boost.wakeRenderer = Rend(wake);
		// The boost wake starts hidden, and its 1.5 s animation clip is attached next.
		boost.wakeRenderer.enabled = false;
		boost.wakeAnimation = Anim(wake, new AnimationClip("boostWake", 1.5f));
		boost.particles = Particles(Obj("BoostParticles", boostGo));
		boost.wakeBubbleEmitterPrefab = ParticlesPrefab("WakeBubbles");
		boost.wakeDistortEmitterPrefab = ParticlesPrefab("WakeDistort");

		// Every tentacle base is given this same array of three skins.
		TentacleSkinPart[] skins = { SkinPrefab("TentacleSkinA"), SkinPrefab("TentacleSkinB"), SkinPrefab("TentacleSkinC") };
		// The two upper bases sit at x ±0.5 and the lower one is centred, all one unit back on z.
		Vector3[] at = { V(-0.5f, 0.5f, -1), V(0.5f, 0.5f, -1), V(0, -0.5f, -1) };
		squid.tentacleBases = new TentacleBase[at.Length];
		for (int i = 0; i < at.Length; i++) {
			GameObject t = Obj("TentacleBase" + i, go, at[i]);
			t.AddComponent<TentacleSkin>().tentaclePrefabs = skins; // listens before the base grows segments
			TentacleBase tb = t.AddComponent<TentacleBase>();
			tb.squid = squid;
			// The bases start with an empty tentacle array.
			tb.tentaclesC = new Tentacle[0];
			tb.innerColor = new Color(1f, 0.6f, 0.7f);
			tb.outerColor = new Color(0.8f, 0.3f, 0.5f);
			tb.glowColor = new Color(1f, 0.8f, 0.9f);
			// The chained assignment sets all three damage colours to red.
			tb.innerColorDamage = tb.outerColorDamage = tb.glowColorDamage = Color.red;
			squid.tentacleBases[i] = tb;
		}

		GameObject dust = Obj("Dust", go);
		// The dust emitter is not emitting and is set to size 0.1 to 0.2, energy 50 to 100 and
		// emission 5 to 10.
		Particles(dust, false, 0.2f, 100);
		DustParticles dustParticles = dust.AddComponent<DustParticles>();
		dustParticles.spawnCount = 60;
		dustParticles.targetRigidbody = body;

		// The critter spawner is a child of the squid and is also given the squid's transform.
		CritterSpawner critters = Obj("CritterSpawner", go).AddComponent<CritterSpawner>();
		critters.squid = go.transform;
		critters.critterPrefabs = new Critter[] { CritterPrefab() };
		critters.direction = V(0, 0, 1);
		critters.baseSpeed = 2;
		critters.baseRadius = 2;
		critters.baseSpawnRate = 3;
		critters.spinSpeed = 20;
		critters.spinRadius = 15;
		return squid;
	}

	static Light Lamp(GameObject go, Color c) {
		Light l = go.AddComponent<Light>();
		l.color = c;
		return l;
	}

	static Tentacle TentaclePrefab() {
		// This prefab is the one stored as Prefabs.tentacle. It is tagged "Tentacle" and has mass
		// 1, drag 1 and a solid sphere of radius 0.6.
		GameObject go = Prefab("Tentacle", "Tentacle");
		Body(go, 1, 1);
		Sphere(go, 0.6f);
		Tentacle t = go.AddComponent<Tentacle>();
		t.nextPosition = V(0, 0, -1.5f); // segments trail behind
		return t;
	}

	/// <summary>A skin mesh with two materials (inner, outer) and a chain of three bones.</summary>
	static TentacleSkinPart SkinPrefab(string name) {
		GameObject go = Prefab(name);
		// The renderer gets two separate white materials, inner and outer.
		Rend<SkinnedMeshRenderer>(go, 2);
		TentacleSkinPart part = go.AddComponent<TentacleSkinPart>();
		part.tentacleParts = new Transform[3];
		GameObject bone = go;
		// Each bone is parented to the one before it and placed 1.5 forward, so Bone0, Bone1 and
		// Bone2 end at z 1.5, 3 and 4.5 from the skin root.
		for (int i = 0; i < 3; i++) part.tentacleParts[i] = (bone = Obj("Bone" + i, bone, V(0, 0, 1.5f))).transform;
		return part;
	}

	static Critter CritterPrefab() {
		GameObject go = Prefab("Critter");
		Rend(go);
		Critter c = go.AddComponent<Critter>();
		c.lifeSpan = 6;
		return c;
	}

	//---- eggs and effects

	/// <summary>An egg; with an intensity it is also a Spawnable (the "egg spawn" of the spawn points).</summary>
	static GameObject EggPrefab(string name, float intensity) {
		GameObject go = Prefab(name, "Egg");
		Rend(go);
		// Drag 2 makes eggs lose speed faster than the squid, which has drag 1.
		Body(go, 1, 2);
		Sphere(go, 0.5f);
		GameObject trailGo = Obj("Trail", go);
		TrailRenderer trail = Rend<TrailRenderer>(trailGo);
		trail.time = 0.5f;
		go.AddComponent<Egg>().trail = trail;
		go.AddComponent<Sticky>();
		go.AddComponent<LockTo2D>();
		go.AddComponent<GenericCollisionSound>();
		// With intensity 0 there is no Spawnable, so the plain egg can never be chosen by a spawn
		// point.
		if (intensity > 0) go.AddComponent<Spawnable>().intensity = intensity;
		return go;
	}

	static EggPopParticles PopPrefab(string name) {
		GameObject go = Prefab(name);
		// The pop emits from the start: size 0.25 to 0.5, energy 0.5 to 1, emission 25 to 50.
		Particles(go, true, 0.5f, 1, 50);
		EggPopParticles pop = go.AddComponent<EggPopParticles>();
		// This works only because Particles has already added the ParticleAnimator this call
		// fetches.
		pop.animatorsToColor = new ParticleAnimator[] { go.GetComponent<ParticleAnimator>() };
		pop.deleteTime = 2;
		return pop;
	}

	static TextMeshPop PopupPrefab() {
		GameObject go = Prefab("PointsPopup");
		// The text starts empty.
		Text(go, "");
		return go.AddComponent<TextMeshPop>();
	}

	static TextEvent TextEventPrefab() {
		GameObject go = Prefab("TextEvent");
		Text(go, "");
		return go.AddComponent<TextEvent>();
	}

	//---- enemies: Spawnable, visuals (egg and skin materials), the enemy script, egg drop points

	static EnemyDeathParticles DeathParticlesPrefab() {
		GameObject go = Prefab("EnemyDeathParticles");
		EnemyDeathParticles p = go.AddComponent<EnemyDeathParticles>();
		p.transformC = go.transform;
		// The out parameters write each animator straight into the matching field. All three
		// emitters are one-shot and start without emitting.
		p.distortEmitter = Burst(Obj("Distort", go), false, out p.distortAnimator);
		p.floatyEmitter = Burst(Obj("Floaty", go), false, out p.floatyAnimator);
		p.heavyEmitter = Burst(Obj("Heavy", go), false, out p.heavyAnimator);
		return p;
	}

	/// <summary>Particles emitted once; the object goes when they are gone.</summary>
	static ParticleEmitter Burst(GameObject go, bool emit, out ParticleAnimator animator) {
		// Size 0.5 to 1, energy 0.75 to 1.5, emission 15 to 30.
		ParticleEmitter e = Particles(go, emit, 1, 1.5f, 30);
		e.oneShot = true;
		animator = go.GetComponent<ParticleAnimator>();
		animator.autodestruct = true;
		return e;
	}

	/// <summary>
	/// The model must be a child of the enemy's root object, because the root is found through
	/// model.transform.parent; a parentless model would make this throw. The method adds the
	/// Spawnable, EnemyVisuals and enemy component T to that root, fills them in, and adds two egg
	/// drop points.
	/// </summary>
	static T EnemyPrefab<T>(string name, float intensity, string enemyName, string plural, int points, GameObject model) where T : BaseEnemy {
		GameObject go = model.transform.parent.gameObject;
		go.AddComponent<Spawnable>().intensity = intensity;
		go.AddComponent<LockTo2D>(); // enemies swim on the play plane
		EnemyVisuals v = go.AddComponent<EnemyVisuals>();
		// The model renderer gets two materials: index 0 is the egg material and index 1 the skin.
		v.skinnedMeshRenderer = Rend<SkinnedMeshRenderer>(model, 2);
		v.eggMaterialIndex = 0;
		v.skinMaterialIndex = 1;
		v.attackColor = new Color(1, 0.5f, 0);
		v.particleEmitterPrefabs = new EnemyDeathParticles[] { deathParticles };
		// Death particles are parented to the enemy root.
		v.particleEmitterParents = new Transform[] { go.transform };
		v.attackWarningPrefab = warningParticles;
		v.damageOnPrefab = damageOnParticles;
		T e = go.AddComponent<T>();
		e.enemyName = enemyName;
		e.enemyNamePlural = plural;
		e.points = points;
		// The first drop point always spawns an egg (chance 1); the second spawns one with chance
		// 0.5.
		Obj("EggSpawn0", go, V(0, 0.5f)).AddComponent<EnemyEggSpawn>().spawnChance = 1;
		Obj("EggSpawn1", go, V(0.5f, -0.5f)).AddComponent<EnemyEggSpawn>().spawnChance = 0.5f;
		return e;
	}

	static Spawnable JellyPrefab() {
		GameObject go = Prefab("EnemyJelly", "ReceivesDamage");
		Body(go, 1, 2);
		Sphere(go, 1.5f);
		// Jellies have intensity 8 and are worth 100 points. Their root carries the ReceivesDamage
		// tag and a rigidbody.
		EnemyJelly jelly = EnemyPrefab<EnemyJelly>("EnemyJelly", 8, "Jellyfish", "Jellyfish", 100, Obj("JellyModel", go));
		// The idle animation goes on the root, which is the same object as go.
		Anim(jelly.gameObject, new AnimationClip("idle", 2));
		return go.GetComponent<Spawnable>();
	}

	static Spawnable CrabPrefab() {
		GameObject go = Prefab("EnemyCrab");
		// The crab moves with a CharacterController instead of a Rigidbody, and its root is
		// untagged, so only its claws carry ReceivesDamage.
		go.AddComponent<CharacterController>();
		GameObject model = Obj("CrabModel", go);
		// Idle is the first clip, so Anim makes it the default.
		Anim(model, new AnimationClip("idle", 2), new AnimationClip("walk", 1), new AnimationClip("snap", 0.8f));
		EnemyCrab crab = EnemyPrefab<EnemyCrab>("EnemyCrab", 12, "Crab", "Crabs", 200, model);
		// 1 << 8 gives 256, a mask of only the terrain layer.
		crab.terrainMask = 1 << LayerTerrain;
		crab.crabHidingPlace = Obj("HidingPlace", go).transform;
		crab.claws = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			// i * 2 - 1 places the two claws at x -1 and +1.
			GameObject claw = Obj("Claw" + i, go, V(i * 2 - 1, 0.5f, 0), "ReceivesDamage");
			Sphere(claw, 0.6f);
			claw.AddComponent<ForwardCollisions>().forwardTo = go;
			crab.claws[i] = claw;
		}
		return go.GetComponent<Spawnable>();
	}

	static Spawnable EelPrefab() {
		GameObject go = Prefab("EnemyEel", "ReceivesDamage");
		Body(go, 1, 1);
		Sphere(go, 1.2f);
		GameObject model = Obj("EelModel", go);
		Anim(model, new AnimationClip("Take 001", 3)).wrapMode = WrapMode.Loop;
		// Eels have intensity 20 and are worth 300 points, the highest of the three enemies.
		EnemyEel eel = EnemyPrefab<EnemyEel>("EnemyEel", 20, "Eel", "Eels", 300, model);
		eel.moveForce = 30;
		eel.moveRayMask = 1 << LayerTerrain;
		// The mouth is placed 1.5 ahead on z.
		eel.mouth = Obj("Mouth", go, V(0, 0, 1.5f)).transform;
		model.AddComponent<SeaDragonFlap>().enemy = eel; // the flap sound at 2.5 s into the swim clip
		return go.GetComponent<Spawnable>();
	}
}
