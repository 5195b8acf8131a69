using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Jobs 1-4 and 11-15 of shared/JOBS.md, each run from the example's levels on an input script.
public class JobTests
{
	static int Count(string output, string line)
	{
		int n = 0;
		foreach (string l in output.Split('\n')) if (l.TrimEnd('\r') == line) n++;
		return n;
	}

	static void Env(string name, string value) { Environment.SetEnvironmentVariable(name, value); }

	[Fact]
	public void Job01_LogosFadeThenTheWebBuildChecksItsPageBeforeLogin()
	{
		try {
			Env("EVVIVAN_USER", "Ann");
			Env("EVVIVAN_WEBPLAYER", "1");
			Env("SQUID_URL", "http://portal.example.com/games/squid");
			Game.Reset("");
			Levels.Build = EnumBuildTarget.EvvivanWeb;
			EngineHost.Run("Logos", 2.5f);
			Assert.True(GameObject.Find("LogoPartner").GetComponent<GUITexture>().color.a <= 0, "the partner logo faded out");
			Assert.DoesNotContain("[portal]", Game.output.ToString());
			string o = Game.For(1.5f);
			Assert.Contains("[portal] signed in as Ann\n[level] Loading\n[level] MainMenu\n", o);

			// the same web build on a page that is not listed stays on the logos
			Env("SQUID_URL", "http://games.example.org/squid");
			Game.Reset("");
			Levels.Build = EnumBuildTarget.EvvivanWeb;
			EngineHost.Run("Logos", 6);
			Assert.Equal("[level] Logos", Game.output.ToString().Trim());
		} finally {
			Env("EVVIVAN_USER", null); Env("EVVIVAN_WEBPLAYER", null); Env("SQUID_URL", null);
			Levels.Build = EnumBuildTarget.EvvivanStandalone;
		}
	}

	[Fact]
	public void Job02_LoadingShowsThePercentageUntilTheMenuCanLoad()
	{
		// the menu level not streamed in yet: the engine does not know it
		Game.Reset("0.3 screen\n");
		var levels = (Dictionary<string, Action>)typeof(EngineHost).Assembly.GetType("UnityEngine.Engine")
			.GetField("levels", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		Action menu = levels["MainMenu"];
		levels.Remove("MainMenu");
		EngineHost.Run("Loading", 1);
		TextMesh text = GameObject.Find("SceneLoading").GetComponent<TextMesh>();
		Assert.Contains("[screen] 0%", Game.output.ToString());
		Assert.DoesNotContain("[level] MainMenu", Game.output.ToString());

		EngineHost.RegisterLevel("MainMenu", menu);
		Assert.EndsWith("[level] MainMenu", Game.For(0.04f).Trim());
		Assert.Equal("100%", text.text);
	}

	[Fact]
	public void Job03_MenuShowsItsLabelsMovesTheCameraAndQuitsOnlyFromTheMenu()
	{
		try {
			Env("EVVIVAN_COOKIE_orderName", "Ann Lee");
			Env("EVVIVAN_COOKIE_orderEmail", "ann@example.com");
			string script = "0.5 screen\n1 hover Credits\n1.2 click Credits\n2.5 click Quit\n3 press return\n"
				+ "7.8 hover\n8 click Quit\n9 screen\n";
			Game.Run(script, "MainMenu", 2.4f);
			Assert.True(Camera.main.transform.position.x > 19, "the camera moved to the credits");
			string o = Game.For(9.6f);
			foreach (string line in new[] { "v1.0", "Logged In As: Guest", "Property of Ann Lee <ann@example.com>", "Play", "Quit" })
				Assert.Contains("[screen] " + line + "\n", o);
			int intro = o.IndexOf("[sound] titleIntro");
			Assert.True(intro >= 0 && intro < o.IndexOf("[sound] titleLoop"), "intro, then the loop");
			// credits, back with Return, quit: a click each; the click on Quit inside the credits did nothing
			Assert.Equal(3, Count(o, "[sound] menuClicked"));
			Assert.Equal(3, Count(o, "[sound] menuSwish"));
			Assert.Equal(1, Count(o, "[screen] v1.0")); // the quit ended the run before 9 s
			Assert.True(Camera.main.transform.position.x < 1, "back at the menu");
		} finally {
			Env("EVVIVAN_COOKIE_orderName", null); Env("EVVIVAN_COOKIE_orderEmail", null);
		}
	}

	[Fact]
	public void Job04_SettingsMuteAndQualityAreSavedAndAFailedQualityIsRefused()
	{
		Game.Run("0.3 click Settings\n1 click SoundToggle\n1.3 click High\n1.6 click Low\n", "MainMenu", 0);
		QualityManager.instance.qualitySettings[2].videoMemory = 4096; // this machine has 512 MB: High fails its test
		string o = Game.For(1.5f);
		Assert.Equal(1, Count(o, "[sound] menuClicked")); // only Settings: the toggle muted its own click
		Assert.Equal(Color.gray, GameObject.Find("SoundToggle").renderer.material.color); // the "off" graphic
		Assert.Equal("Medium", QualityManager.instance.currentSetting.name); // High refused: the best that passed stays
		Game.For(0.5f);
		Assert.Equal("Low", PlayerPrefs.GetString("QualitySetting"));
		// once a choice is made the colours are redrawn: High shows it cannot be picked
		Assert.Equal(((MainMenu)Object.FindObjectOfType(typeof(MainMenu))).loadingColor, GameObject.Find("High").renderer.material.color);

		// next run: the saved choices hold; Q picks Medium
		o = Game.Run("0.5 press q\n1 click Play\n", "MainMenu", 1.2f, keepSaves: true);
		Assert.True(Global.instance.muteSound);
		Assert.DoesNotContain("[sound]", o); // the click on Play too
		Assert.False(GameObject.Find("MenuBubbles") != null, "quality-dependent bubbles are off on Low");
		Assert.Equal("Medium", QualityManager.instance.currentSetting.name);
		Assert.Equal("Medium", PlayerPrefs.GetString("QualitySetting"));
	}

	[Fact]
	public void Job11_HintsPauseTheGameUntilDismissed()
	{
		string script = "0.3 screen\n0.5 down mouse0\n0.5 mouse 800 360\n2.3 screen\n2.9 screen\n"
			+ "3 press return\n3 gui OK\n3.6 screen\n4.4 screen\n";
		string o = Game.Run(script, "Gameplay", 4.5f);
		string[] shots = o.Split("[screen] 4:");
		Assert.Equal(5, shots.Length - 1);
		Assert.Contains("Moving Around", shots[1]);
		Assert.DoesNotContain("Moving Around", shots[2]);     // the click dismissed it
		Assert.Contains("[sound] grabEgg", shots[1]);          // an egg stuck: the egg hint pauses the game
		Assert.Contains("Eggs will stick to your tentacles!", shots[2]);
		Assert.Equal(shots[2].Substring(0, 2), shots[3].Substring(0, 2)); // the clock stood still
		Assert.Contains("Egg Collection", shots[4]);          // OK and Return together: one fade of a second
		Assert.DoesNotContain("Egg Collection", shots[5]);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Job12_MuteKeysSilenceSoundsAndMusic()
	{
		string script = "0.2 press s\n0.3 press Boost\n0.4 press m\n0.6 screen\n0.8 press s\n1 screen\n";
		Game.Run(script, "Gameplay", 0.1f);
		GameMusic music = (GameMusic)Object.FindObjectOfType(typeof(GameMusic));
		Assert.Equal(1, music.calm.volume); // calm plays; angry runs silent until something breaks
		Assert.Equal(0, music.angry.volume);
		string o = Game.For(1);
		Assert.Contains("[sound] underwaterLoop\n[sound] musicCalm\n[sound] musicAngry\n", o);
		Assert.Contains("[screen] Sound:  Muted", o);
		Assert.Contains("[screen] Music:  Muted", o);
		Assert.Contains("[screen] Sound: Unmuted", o);       // S again turns sound back on
		Assert.DoesNotContain("[sound] boost", o);            // the boost while muted made no sound
		Assert.Equal(0, music.calm.volume);
		Assert.Equal(0, music.angry.volume);
		Assert.Equal(1, ((GameSounds)Object.FindObjectOfType(typeof(GameSounds))).underwaterLoop.volume);
	}

	[Fact]
	public void Job13_CollectorKillReportsItsAchievementOnceAndKeepsRecords()
	{
		Game.Reset("0.3 down mouse0\n0.3 mouse 800 288\n1.6 press 1\n1.8 press 1\n2.5 screen\n");
		File.WriteAllText(Environment.GetEnvironmentVariable("EVVIVAN_PROFILE"), "Guest\trecord_Jellyfish Destroyed\t8\n");
		EngineHost.Run("Gameplay", 3);
		string o = Game.output.ToString();
		Assert.Equal(2, Count(o, "[sound] jellyDied"));
		Assert.Equal(1, Count(o, "[portal] achievement 113")); // two kills in a collector, reported once
		Assert.Contains("[screen] Score: 1,500", o);             // 100 points x5 in a collector, the second x2 combo
		Assert.Equal(2, RecordKeeper.instance.GetValue("Jellyfish Destroyed", EnumRecordScope.Game));
		Assert.Equal(10, RecordKeeper.instance.GetValue("Jellyfish Destroyed", EnumRecordScope.Global));
		Assert.Equal(10, Evvivan.instance.profile.GetInt("record_Jellyfish Destroyed", 0));
	}

	[Fact]
	public void Job14_DebugSpawnerKeysAndTheDebugWatch()
	{
		Game.Run("0.2 press 2\n0.3 press 3\n0.4 press 5\n0.5 press 9\n1 screen\n1.5 screen\n", "Gameplay", 0);
		Global.instance.debug = true;
		Game.For(1.2f);
		Assert.Single(Object.FindObjectsOfType(typeof(EnemyCrab)));
		Assert.Single(Object.FindObjectsOfType(typeof(EnemyEel)));
		Assert.Empty(Object.FindObjectsOfType(typeof(EnemyJelly))); // keys past the spawner's list spawn nothing
		Global.instance.debug = false;
		string[] shots = Game.For(0.4f).Split("[screen] 4:");
		Assert.Contains("[screen] [Gameplay]", shots[1]);
		Assert.Contains("[screen] Timescale: 1", shots[1]);
		Assert.DoesNotContain("[Gameplay]", shots[2]);
	}

	[Fact]
	public void Job15_PrototypesCatcherBeatsMusicAndEditorOnlyDebug()
	{
		string o = Game.Run("4 screen\n6.5 screen\n", "Prototypes", 6.6f);
		Assert.Contains("[screen] Collecting: ", o);
		Assert.Contains("[screen] Green!\n[screen] 101 Balls", o);
		Assert.Equal(4, Count(o, "[sound] beat0a") + Count(o, "[sound] beat0b")); // 30 BPM from 0 s
		for (int i = 1; i < 6; i++) Assert.Contains("[sound] beat" + i, o);
		Assert.Contains("[sound] song1", o);
		Assert.DoesNotContain("Enemy: Angler", o);
		Assert.Null(GameObject.Find("Angler").GetComponent<EnemyDebug>());
	}

	[Fact]
	public void Job15_PrototypesStickyBallsAndTheEel()
	{
		Game.Run("0.5 axis Vertical 1\n2 press Jump\n2.1 press Jump\n", "Prototypes", 1.5f);
		Rigidbody stuck = GameObject.Find("StickyBall").rigidbody, release = GameObject.Find("ReleaseBall").rigidbody;
		Assert.Same(stuck, GameObject.Find("StickyTentacle").GetComponent<FixedJoint>().connectedBody);
		Assert.Null(stuck.GetComponent<ConfigurableJoint>());
		Assert.Same(release, GameObject.Find("ReleaseTentacle").GetComponent<FixedJoint>().connectedBody);
		Assert.True(release.collider.isTrigger);
		GameObject eel = GameObject.Find("Eel");
		Assert.True(eel.transform.position.x > -75, "the eel swims forward");
		Assert.NotNull(GameObject.Find("EelSegment2").GetComponent<ConfigurableJoint>());
		Game.For(1.5f);
		Assert.Null(GameObject.Find("ReleaseTentacle").GetComponent<FixedJoint>());
		Assert.True(release.position.y < -1, "Jump let the ball go: it did not stick again while it passed the tentacle, and a second Jump did no harm");
	}
}
