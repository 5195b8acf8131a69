using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

// gameplay monitoring
//  - keeps track of gameplay summary
//  - messages the rest of the game with updates
//  - writes updates to monitor
//  - stat driven

[AddComponentMenu("Gameplay/Gameplay")]
public class Gameplay : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other scripts can reach this instance from their Start; only the last
	/// Gameplay to wake is kept.
	/// </summary>
	[System.NonSerialized] public static Gameplay use;

	//---- external objs
	public Squid prefabSquid;
	public HeightMonitor heightMonitor;


	//---- currently controlled squid
	[HideInInspector] public Squid activeSquid;


	//---- stats
	public int totalRed = 0;
	public int totalBlue = 0;
	
	// reward settings
	public int pointsPerLevel = 1000;
	
	// where we are now
	public int pointsLeftRed = 0;
	public int pointsLeftBlue = 0;


	//---- internal gameplay
	public float statSpeed = 0; // 0 to 1
	
	public float intensitySpawned = 0f;
	public float intensityPlayer = 0f;
	public float intensityTemp = 0f;
	public float tempSpeedUp = 2f;
	public float tempSpeedDown = -0.75f;
	
	public ArrayList spawned = new ArrayList();
	
	public int spawnLimit = 20;
	
	//---- spawnable prefabs (set us if we don't have them)
	public Spawnable prefabEggSpawn;
	
	
	//---- hint prefabs
	public HintEgg prefabHintEgg;
	bool didHintEgg = false;
	public HintTentacleBreak prefabHintTentacle;
	bool didHintTentacle = false;
	public HintStubby prefabHintStubby;
	bool didHintStubby = false;
	
	// game utility
	float gameTime = 0;


	//---- gameover
	public GameObject gameOverTemp;

	
	
	//---- events
	
	public void Awake()
	{
		use = this;
	}

	
	
	
	//---- init
	
	public IEnumerator Start()
	{
		// Reset here because the game-over handler freezes time at 0, and a fresh scene must run
		// again.
		Time.timeScale = 1;

		// start listening for events
		Messenger.use.Listen("gameplay", this);
		Messenger.use.Listen("squidy", this);
		Messenger.use.Listen("enemy", this);
		
		// initial point values
		pointsLeftRed = pointsPerLevel;
		// Each colour pool counts down from a full level's worth of points.
		pointsLeftBlue = pointsPerLevel;


		// place our squid
		activeSquid = (Squid)UnityEngine.Object.Instantiate(prefabSquid, Vector3.zero, Quaternion.identity);
		// One frame passes so the new squid's own Start runs before others hear of it.
		yield return null; // wait for squid to setup
		
		// announce new game
		new MessageNewGame();

		// announce squid location
		new MessageSquidSpawned(activeSquid);
	}


	//---- math
	
	public float ScaleAdjust(float sizeIn)
	{
		float MAGIC1 = 6.6f; // cool reading
		return sizeIn / MAGIC1;
	}
	
	/// <summary>
	/// Player intensity is what the game can afford; spawned intensity is what is on screen.
	/// Spawning only picks prefabs that fit in the gap between them.
	/// </summary>
	public void CalculateIntensity()
	{
		// ramp down our temp
		if( !Mathf.Approximately(intensityTemp, 0) )
		{
			// Temp intensity drifts back toward zero: it falls when positive and rises when
			// negative.
			float dir = intensityTemp > 0 ? tempSpeedDown : tempSpeedUp;
            dir *= Time.deltaTime;
			intensityTemp = Mathf.Clamp( intensityTemp + dir, -20f, 50.0f);
            // Snap to zero once the step would pass it. When the value is positive the step is
            // negative, so this check only fires for negative values.
            if(Mathf.Abs(intensityTemp) <= (dir)) intensityTemp = 0f;
		}

		
		// spawned
		float spawned = 0;
		foreach(Spawnable s in this.spawned)
		{
			spawned += s.intensity;
		}
		intensitySpawned = spawned;
		
		
		// player
		float time = gameTime;
        // In sandbox the time ramp repeats every 240 seconds, so difficulty cycles instead of
        // growing.
        if (Global.use.isSandbox) time %= 240;
        spawned = 0;
		foreach(TentacleBase tb in activeSquid.tentacleBases )
		{
			spawned += tb.tentaclesC.Length * 1.2f;
		}
		spawned += EggManager.use.eggsOnSquid.Count * 0.25f;
		// Example: at 0 s this adds -20 and at 15 s it adds -10, so early play starts easy.
		spawned += Helpers.RemapRange( time, 0, 30, -20, 0 ); // start out easy!
		// Between 100 and 200 s this adds 0 up to 40, for example 20 at 150 s.
		spawned += Helpers.RemapRange( time, 100, 200, 0, 40 ); // 16.6-20, etc...
		spawned += intensityTemp;
		intensityPlayer = spawned;
	}

	
	//---- other things inject temp intensity
	
	public void AddIntensity(float amount)
	{
		intensityTemp += amount;
	}

	//---- getter for new spawn to respond to
	public Spawnable OnSpawnPointEnter(SpawnPoint spawn)
	{
		// limit
		if(spawned.Count >= spawnLimit)
		{
			return null;
		}
		else
		{
			// possibilities
			float remainingIntensity = intensityPlayer - intensitySpawned;
			// Copy the list so removing entries leaves the spawn point's own prefab list
			// untouched.
			ArrayList possibleSpawns = new ArrayList(spawn.prefabSpawns); // limit
			for(int i = 0; i < possibleSpawns.Count; i++)
			{
				Spawnable t = (Spawnable)possibleSpawns[i];
				if( t.intensity > remainingIntensity )
				{
					// Step back one place so the entry that shifted into this slot still gets
					// checked.
					possibleSpawns.RemoveAt(i); i--;
				}
			}
			
			// if egg spawn -- there will be more eggs available higher up
			if( possibleSpawns.Count == 0 )
			{
				// When nothing fits, an egg spawn may be added: a 0.75 chance with 5 or fewer
				// active eggs, falling to 0.1 at 20.
				float range = Helpers.RemapRange( EggManager.use.eggsActive.Count, 5, 20, 0.75f, 0.1f );
				if(UnityEngine.Random.Range(0.0f, 1.0f) <= range)
					possibleSpawns.Add(prefabEggSpawn); // replenish eggs
			}


			// nothing found -- don't spawn
			if( possibleSpawns.Count == 0 )
			{
				return null;
			}
			
			// pick a selection
			Spawnable pick = (Spawnable)possibleSpawns[UnityEngine.Random.Range(0, possibleSpawns.Count)];
			
			// spawn it
			Vector3 pos = spawn.transform.position;
			// Flattened onto the play plane at z = 0.
			pos.z = 0;
			Spawnable spawnable = (Spawnable)UnityEngine.Object.Instantiate( pick, pos, spawn.transform.rotation );
			
			// remember where we were spawned from
			spawnable.spawnedFrom = spawn;
			
			// The new object is not added to the spawned list here; that happens when its spawned
			// message comes back.
			return spawnable;
		}
	}
	
	
	//---- constant updates
	
	public void Update()
	{
		//---- time
		gameTime += Time.deltaTime;

		// calculate intensity
		CalculateIntensity();


		//---- music
		if(Input.GetKeyDown("m"))
		{
			Global.instance.muteMusic = !Global.instance.muteMusic;
			if(Global.instance.muteMusic)
				TextTicker.instance.Add("Music:  Muted");
			else
				TextTicker.instance.Add("Music: Unmuted");
		}
		if(Input.GetKeyDown("s"))
		{
			Global.instance.muteSound = !Global.instance.muteSound;
			if(Global.instance.muteSound)
				TextTicker.instance.Add("Sound:  Muted");
			else
				TextTicker.instance.Add("Sound: Unmuted");
		}
		
		
		//---- debug
		if(Global.instance.debug)
		{
			DebugWatch.Begin("Gameplay");
			DebugWatch.Add("Pos World", heightMonitor.positionWorld);
			DebugWatch.Add("Pos Top", heightMonitor.positionTop);
			DebugWatch.Add("Timescale", Time.timeScale);

			DebugWatch.Add("Total Red", totalRed);
			DebugWatch.Add("Total Blue", totalBlue);
			DebugWatch.Add("Speed", statSpeed);
			
			DebugWatch.Add("Int. Spawned", intensitySpawned);
			DebugWatch.Add("Int. Player", intensityPlayer);
			DebugWatch.Add("Int. Temp", intensityTemp);
			
			DebugWatch.Add("Spawned", spawned.Count);
			
			DebugWatch.End();
		}
	}

	public void FixedUpdate()
	{
	}

	//---- messages
	
	//---- timer expired (probably time to give up)
	public void _TimerFinished(MessageTimerFinished msg)
	{
		// Freezes play; Start sets it back to 1 next game.
		Time.timeScale = 0;
		
		ScoreManager.use.CalculateBonuses();
		EvvivanGameSummary.Show();
		Evvivan.instance.SaveProfile();
		ScoreKeeper.instance.SendLevelLog();
	}


	//---- enemy killed
	public void _EnemyDied(MessageEnemyDied msg)
	{
		AddIntensity(2f);
	}
	
	//---- spawned something
	public void _SpawnableSpawned(MessageSpawnableSpawned msg)
	{
		spawned.Add(msg.spawnable);
	}
	
	//---- removed something
	public void _SpawnableRemoved(MessageSpawnableRemoved msg)
	{
		spawned.Remove(msg.spawnable);
	}

	//---- we broke a tentacle segment
	public void _TentacleSegmentBroken(MessageTentacleSegmentBroken msg)
	{
		// A broken segment eases difficulty for a while through the negative temp intensity.
		AddIntensity(-15);
		
		int totalGamesPlayed = Evvivan.instance.profile.GetInt("_games_played_sameversion", 0);
		// Hints only show in a player's first few games, and each one at most once per game.
		if(!didHintTentacle && totalGamesPlayed <= 2)
		{
			didHintTentacle = true;
			Instantiate(prefabHintTentacle);
		}
		else if (!didHintStubby && totalGamesPlayed <= 2 && activeSquid.GetTentacleCount() <= 6)
		{
			didHintStubby = true;
			Instantiate(prefabHintStubby);
		}
	}

	//---- collected an egg
	public void _EggCollected(MessageEggCollected msg)
	{
		AddIntensity(1);

		// what color points
		ColorHSV color = new ColorHSV( msg.egg.color );
		// Hue runs 0 to 360. Red is largest at hue 0 and blue at hue 180; the two always add to
		// 180. Example: hue 60 gives red 120 and blue 60.
		float h = color.h;
		float red = 0.0f;
		float blue = 180 - Mathf.Abs(180 - h);
		
		// Above hue 180 the else branch works out to h - 180, so red rises again toward 360.
		if(h < 180) red = 180 - h;
		else red = 180 - (360 - h);
		

		// increment
		totalRed   += (int)red;
		totalBlue  += (int)blue;
		
		// add to our point pool
		pointsLeftRed	= (int)(pointsLeftRed - red);
		pointsLeftBlue 	= (int)(pointsLeftBlue - blue);
		
		// check for rewards
		if(pointsLeftRed <= 0)
		{
			// Reset to a full level rather than carrying over the extra points, so points past
			// zero are lost.
			pointsLeftRed = pointsPerLevel;
			RewardTentacles();
		}
		if(pointsLeftBlue <= 0)
		{
			pointsLeftBlue = pointsPerLevel;
			RewardSpeed();
		}
	}
	
	//---- attached an egg
	public void _EggAttached(MessageEggAttached msg)
	{
		int totalGamesPlayed = Evvivan.instance.profile.GetInt("_games_played_sameversion", 0);
		if(!didHintEgg && totalGamesPlayed <= 2)
		{
			didHintEgg = true;
			Instantiate(prefabHintEgg);
		}
	}
	
	
	//---- rewards
	public void RewardSpeed()
	{
		// At most five rewards reach the cap: 0.22 × 5 is clamped to 1.
		if(statSpeed < 1.0f)
		{
			statSpeed = Mathf.Clamp01(statSpeed + 0.22f);
			TextTicker.instance.Add("Speed Increased!");
		}
	}

	public void RewardTentacles()
	{
		TextTicker.instance.Add("Tentacles Extended!");
		
		foreach(TentacleBase tb in activeSquid.tentacleBases )
		{
			tb.AddTentacle();
		}
	}	
}
