/*
 * Provides the helpers every level builder shares, plus the builders for the Logos, Loading and
 * MainMenu levels. RegisterAll ties five level names to their builder methods on the engine host.
 * Builders combine small helpers: Obj creates and parents an object, Prefab takes one from the
 * host, and Rend, Sphere, Box, Body, Particles, Source, Anim and Sounds each add one component
 * with set values and return it for further setup. Persistent makes the global, portal and quality
 * objects only when no instance exists, so several builders can call it first.
 */
using UnityEngine;

// The engine's part: each level's objects, components and inspector values, built in code.
// Art is a blank placeholder. Components are added in the order their Awake/Start must run.
public static partial class Levels {
	/// <summary>The build the Global object says it runs in: SQUID_BUILD names it (tests may change it before a run).</summary>
	public static EnumBuildTarget Build = System.Enum.Parse<EnumBuildTarget>(System.Environment.GetEnvironmentVariable("SQUID_BUILD") ?? "EvvivanStandalone");
	/// <summary>
	/// Masks built from this layer are 1 &lt;&lt; 8 = 256.
	/// </summary>
	public const int LayerTerrain = 8;

	/// <summary>
	/// Program runs "Logos" unless another name is given, so any name passed to Run must match one
	/// registered here.
	/// </summary>
	public static void RegisterAll() {
		EngineHost.RegisterLevel("Logos", BuildLogos);
		EngineHost.RegisterLevel("Loading", BuildLoading);
		EngineHost.RegisterLevel("MainMenu", BuildMainMenu);
		EngineHost.RegisterLevel("Gameplay", BuildGameplay);
		EngineHost.RegisterLevel("Prototypes", BuildPrototypes);
	}

	//---- shapes used over and over

	static Vector3 V(float x, float y, float z = 0) { return new Vector3(x, y, z); }

	/// <summary>
	/// The object is parented before its position is set, so pos is local to the parent; the
	/// squid's boost, for example, sits at z -1.5 from the squid. Without a parent, pos is a world
	/// position, and a null tag leaves the default tag untouched.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, Vector3 pos = default(Vector3), string tag = null) {
		GameObject go = new GameObject(name);
		// Unity's bool conversion treats a null or destroyed parent as false, so the object stays
		// at the root.
		if (parent) go.transform.parent = parent.transform;
		go.transform.localPosition = pos;
		if (tag != null) go.tag = tag;
		return go;
	}

	static GameObject Prefab(string name, string tag = null) {
		GameObject go = EngineHost.Prefab(name);
		if (tag != null) go.tag = tag;
		return go;
	}

	static Material Mat(Color c) {
		// Uses the built-in Diffuse shader, tinted with the given colour.
		Material m = new Material(Shader.Find("Diffuse"));
		m.color = c;
		return m;
	}

	static Material Mat() { return Mat(Color.white); }

	/// <summary>
	/// Each slot gets its own new white material, none shared. With materials set to 2, indices 0
	/// and 1 are separate, which is what the enemies rely on for egg and skin.
	/// </summary>
	static T Rend<T>(GameObject go, int materials = 1) where T : Renderer {
		T r = go.AddComponent<T>();
		Material[] mats = new Material[materials];
		for (int i = 0; i < materials; i++) mats[i] = Mat();
		r.materials = mats;
		return r;
	}

	static MeshRenderer Rend(GameObject go) { return Rend<MeshRenderer>(go); }

	static TextMesh Text(GameObject go, string text) {
		// The MeshRenderer is added before the TextMesh; the main menu later reads it back through
		// entry.renderer.
		Rend(go);
		TextMesh t = go.AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	static SphereCollider Sphere(GameObject go, float radius, bool trigger = false) {
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false) {
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = size;
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>
	/// The defaults give a body with mass 1, no drag and no gravity, so bodies float unless gravity
	/// is passed as true.
	/// </summary>
	static Rigidbody Body(GameObject go, float mass = 1, float drag = 0, bool gravity = false) {
		Rigidbody b = go.AddComponent<Rigidbody>();
		b.mass = mass;
		b.drag = drag;
		b.useGravity = gravity;
		return b;
	}

	/// <summary>Emitter, animator and renderer, as Unity's legacy particle system object has them.</summary>
	static ParticleEmitter Particles(GameObject go, bool emit = false, float size = 1, float energy = 1, float emission = 10) {
		ParticleEmitter e = go.AddComponent<ParticleEmitter>();
		e.emit = emit;
		// Each minimum is half its maximum; with the defaults that gives size 0.5 to 1, energy 0.5
		// to 1 and emission 5 to 10.
		e.minSize = size * 0.5f; e.maxSize = size;
		e.minEnergy = energy * 0.5f; e.maxEnergy = energy;
		e.minEmission = emission * 0.5f; e.maxEmission = emission;
		// Burst and PopPrefab later fetch this animator with GetComponent.
		go.AddComponent<ParticleAnimator>();
		Rend<ParticleRenderer>(go);
		return e;
	}

	static ParticleEmitter ParticlesPrefab(string name, bool emit = false) {
		// A prefab emitter gets the default sizes and does not emit.
		return Particles(Prefab(name), emit);
	}

	/// <summary>
	/// Clips default to a length of 1 second.
	/// </summary>
	static AudioClip Clip(string name, float length = 1) { return new AudioClip(name, length); }

	static AudioSource Source(GameObject go, AudioClip clip = null) {
		AudioSource s = go.AddComponent<AudioSource>();
		s.clip = clip;
		return s;
	}

	static Animation Anim(GameObject go, params AnimationClip[] clips) {
		Animation a = go.AddComponent<Animation>();
		// Each clip is registered under its own name, and the first one becomes the default; with
		// no clips the default stays unset.
		foreach (AnimationClip c in clips) a.AddClip(c, c.name);
		if (clips.Length > 0) a.clip = clips[0];
		return a;
	}

	/// <summary>A SoundPlayer holding a 0.5 s clip per sound name.</summary>
	static SoundPlayer Sounds(GameObject go, params string[] names) {
		SoundPlayer p = go.AddComponent<SoundPlayer>();
		p.sounds = new AudioClip[names.Length];
		// Clip index follows the order of the names.
		for (int i = 0; i < names.Length; i++) p.sounds[i] = Clip(names[i], 0.5f);
		return p;
	}

	static GUIStyle Style(float width, float height) {
		GUIStyle s = new GUIStyle();
		// Fixed sizes keep each score field the same width whatever text it shows.
		s.fixedWidth = width;
		s.fixedHeight = height;
		return s;
	}

	static Camera MainCamera(Vector3 pos) {
		// The "MainCamera" tag is added, and the field of view is set to 60 degrees.
		GameObject go = Obj("Main Camera", null, pos, "MainCamera");
		Camera cam = go.AddComponent<Camera>();
		cam.fieldOfView = 60;
		return cam;
	}

	//---- objects that outlive level loads (made once, by whichever level loads first)

	static void Persistent() {
		// The three checks are independent, so a later level adds only the objects that are
		// missing.
		if (!Global.instance) {
			Global g = Obj("Global").AddComponent<Global>();
			g.build = Build;
			// Debug is on only when the variable is exactly "1".
			g.debug = System.Environment.GetEnvironmentVariable("SQUID_DEBUG") == "1";
			g.gameVersion = "1.0";
		}
		if (!Evvivan.instance) {
			GameObject portal = Obj("Evvivan");
			portal.AddComponent<Evvivan>();
			portal.AddComponent<EvvivanAchievements>();
		}
		if (!QualityManager.instance) {
			QualityManager q = Obj("QualityManager").AddComponent<QualityManager>();
			// Low, Medium and High are the same names QualityChoice passes as qualityManagerName.
			// Only High needs post-processing.
			q.qualitySettings = new QualitySetting[] {
				Quality("Low", 0, ShaderModels.ShaderModel1, 0, false),
				Quality("Medium", 50, ShaderModels.ShaderModel2, 64, false),
				Quality("High", 100, ShaderModels.ShaderModel3, 256, true),
			};
		}
	}

	static QualitySetting Quality(string name, int index, ShaderModels shaders, int memory, bool postProcessing) {
		QualitySetting s = new QualitySetting();
		s.name = name;
		s.qualityLevelIndex = index;
		s.shaderModel = shaders;
		s.videoMemory = memory;
		s.needsPostProcessing = postProcessing;
		return s;
	}

	//---- Logos: the two logos fade, then the login flow leads to the menu

	static void BuildLogos() {
		Persistent();
		Obj("Messenger").AddComponent<Messenger>();
		GameObject go = Obj("SceneLogos");
		SceneLogos logos = go.AddComponent<SceneLogos>();
		logos.logoPartner = Logo("LogoPartner", go);
		logos.logoEvnerix = Logo("LogoEvnerix", go);
		logos.validUrls = new string[] { "portal.example.com", "localhost" };
	}

	static GUITexture Logo(string name, GameObject parent) {
		// A GUITexture at 0.5, 0.5 sits at the screen centre in viewport coordinates. It shows a
		// 1x1 texture tinted half grey at half alpha.
		GUITexture t = Obj(name, parent, V(0.5f, 0.5f)).AddComponent<GUITexture>();
		t.texture = new Texture2D(1, 1);
		t.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		return t;
	}

	//---- Loading: percentage, then the menu

	static void BuildLoading() {
		// Loading does not call Persistent or create a Messenger; it builds only a camera and the
		// percentage text.
		MainCamera(V(0, 0, -10));
		GameObject go = Obj("SceneLoading");
		TextMesh text = Text(go, "");
		go.AddComponent<SceneLoading>().percentageText = text;
	}

	//---- MainMenu: six entries, camera moves between four targets, settings and credits screens

	static readonly string[] menuEntries = { "Play", "Sandbox", "Settings", "Credits", "Login", "Quit" };

	static void BuildMainMenu() {
		Persistent();
		Camera cam = MainCamera(V(0, 0, -10));

		GameObject music = Obj("TitleMusic");
		Source(music);
		TitleMusic title = music.AddComponent<TitleMusic>();
		// The intro clip is 6 s and the loop clip is 30 s.
		title.intro = Clip("titleIntro", 6);
		title.loop = Clip("titleLoop", 30);

		GameObject sounds = Obj("MenuSounds");
		sounds.AddComponent<MenuSounds>().player = Sounds(sounds, "gameStart", "menuClicked", "menuSwish");

		GameObject go = Obj("MainMenu");
		MainMenu menu = go.AddComponent<MainMenu>();
		menu.activeColor = Color.white;
		menu.inactiveColor = new Color(0.5f, 0.5f, 0.6f);
		menu.loadingColor = new Color(0.3f, 0.3f, 0.3f);
		menu.cameraTransform = cam.transform;
		// The main menu target matches the camera's start position. Credits is 20 to the right,
		// settings 20 to the left and play 20 below.
		menu.cameraPositionMainMenuTarget = Obj("CameraMainMenuTarget", null, V(0, 0, -10)).transform;
		menu.cameraPositionCreditsTarget = Obj("CameraCreditsTarget", null, V(20, 0, -10)).transform;
		menu.cameraPositionSettingsTarget = Obj("CameraSettingsTarget", null, V(-20, 0, -10)).transform;
		menu.cameraPositionPlayTarget = Obj("CameraPlayTarget", null, V(0, -20, -10)).transform;
		menu.music = title;
		menu.selections = new MenuSelection[menuEntries.Length];
		for (int i = 0; i < menuEntries.Length; i++) {
			// Entries are spaced 1.5 apart from y 4 downward, so Play sits at 4 and Quit at 4 −
			// 1.5 × 5 = −3.5.
			GameObject entry = Obj(menuEntries[i], go, V(0, 4 - 1.5f * i));
			MenuSelection s = new MenuSelection();
			s.name = menuEntries[i];
			s.text = Text(entry, menuEntries[i]);
			// This works only because Text has already added the entry's renderer.
			s.colorRenderer = entry.renderer;
			GameObject glow = Obj(menuEntries[i] + "Glow", entry);
			Particles(glow, true);
			s.effects = new GameObject[] { glow };
			menu.selections[i] = s;
			Box(entry, V(4, 1, 1));
			SelectionHover hover = entry.AddComponent<SelectionHover>();
			// Each hover carries its entry's index in menu.selections.
			hover.selectionIndex = i;
			hover.mainMenu = menu;
		}

		// settings screen: sound and music toggles, three quality choices, the back button
		GameObject audio = Obj("AudioSettingsMenu", null, V(-20, 2));
		AudioSettingsMenu audioMenu = audio.AddComponent<AudioSettingsMenu>();
		audioMenu.audioOnMaterial = Mat(Color.green);
		audioMenu.audioOffMaterial = Mat(Color.gray);
		AudioToggle("SoundToggle", audio, audioMenu, AudioSelectionTypes.Sound, 0);
		AudioToggle("MusicToggle", audio, audioMenu, AudioSelectionTypes.Music, 2);

		GameObject quality = Obj("QualitySettingsMenu", null, V(-20, -1));
		QualitySettingsMenu qualityMenu = quality.AddComponent<QualitySettingsMenu>();
		qualityMenu.mainMenu = menu;
		// The three choices sit at local x -2, 0 and 2.
		qualityMenu.lowRenderer = QualityChoice("Low", quality, qualityMenu, -2);
		qualityMenu.mediumRenderer = QualityChoice("Medium", quality, qualityMenu, 0);
		qualityMenu.highRenderer = QualityChoice("High", quality, qualityMenu, 2);

		BackButton("BackFromSettings", V(-20, -3), menu, true);
		BackButton("BackFromCredits", V(20, -3), menu, false);

		Text(Obj("LoggedInAs", null, V(0, -6)), "").gameObject.AddComponent<LoggedInAs>();
		Text(Obj("PropertyOf", null, V(0, -7)), "").gameObject.AddComponent<PropertyOf>();
		GameObject bubbles = Obj("MenuBubbles", null, V(0, -4, 5));
		Particles(bubbles, true);
		// disableIndex is set to 0 for the bubbles.
		bubbles.AddComponent<QualityDependentObject>().disableIndex = 0;
		Obj("HitQText").AddComponent<HitQText>();
	}

	static void AudioToggle(string name, GameObject parent, AudioSettingsMenu menu, AudioSelectionTypes type, float x) {
		GameObject go = Obj(name, parent, V(x, 0));
		Rend(go);
		Box(go, V(1, 1, 1));
		AudioSelection s = go.AddComponent<AudioSelection>();
		s.audioSettingsMenu = menu;
		s.selectionType = type;
	}

	/// <summary>
	/// Returns the renderer so the settings menu can colour the chosen level; the name doubles as
	/// the quality setting's name.
	/// </summary>
	static Renderer QualityChoice(string name, GameObject parent, QualitySettingsMenu menu, float x) {
		GameObject go = Obj(name, parent, V(x, 0));
		Renderer r = Rend(go);
		Box(go, V(1.5f, 1, 1));
		QualitySelection s = go.AddComponent<QualitySelection>();
		s.qualityManagerName = name;
		s.qualitySettingsMenu = menu;
		return r;
	}

	/// <summary>
	/// settings is true for the button on the settings screen and false for the one on the credits
	/// screen.
	/// </summary>
	static void BackButton(string name, Vector3 pos, MainMenu menu, bool settings) {
		GameObject go = Obj(name, null, pos);
		Box(go, V(2, 1, 1));
		MainMenuButton b = go.AddComponent<MainMenuButton>();
		b.mainMenuObject = menu;
		b.settingsMainMenuButton = settings;
	}
}
