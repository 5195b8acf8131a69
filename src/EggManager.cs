/*
 * Tracks eggs in play and eggs stuck to the squid in two lists, which message handlers keep up to
 * date after Start registers with Messenger for the gameplay and enemy channels. Enemy deaths may
 * drop new eggs in a hue near the enemy's egg colour. Destroyed and collected eggs leave tinted
 * particles, and collection also checks achievement conditions. Pressing Throw launches every
 * attached egg and empties the attached list.
 */
using UnityEngine;
using System;
using System.Collections;
	
[AddComponentMenu("Gameplay/Egg Manager")]
[System.Serializable]
public class EggManager : MonoBehaviour {
	public Egg prefabEgg;
	public EggPopParticles prefabEggCollect;
	public EggPopParticles prefabEggDestroy;
	
	public ArrayList	eggsActive = new ArrayList();
	
	public ArrayList	eggsOnSquid = new ArrayList();
	public static EggManager use;
	public Collector[] collectorsLower;
	
	/// <summary>
	/// Other scripts reach the manager through this static field, so it is set in Awake, ahead of
	/// Start.
	/// </summary>
	public void Awake() { use = this; }
	
	public void Start() {
		Messenger.use.Listen("gameplay", this);	
		Messenger.use.Listen("enemy", this);
	}
	
	public void _SpawnableSpawned(MessageSpawnableSpawned msg) {
		if (msg.egg) eggsActive.Add(msg.egg);
	}
	
	public void _SpawnableRemoved(MessageSpawnableRemoved msg) {
		if (msg.egg) eggsActive.Remove(msg.egg);
	}
	
	public void _EggDestroyed(MessageEggDestroyed msg) {
		EggPopParticles p = (EggPopParticles)Instantiate(prefabEggDestroy, msg.egg.transform.position, msg.egg.transform.rotation);
		p.color = msg.egg.color;
		eggsActive.Remove(msg.egg);
		eggsOnSquid.Remove(msg.egg);
		
		Tentacle t = msg.egg.sticky.connectedTentacle;
		// A destroyed egg held by a tentacle that is no longer connected to its base takes that
		// tentacle down too.
		if (t && !t.connectedToBase) t.@base.BreakTentacle(t);
	}
	
	public void _EggAttached(MessageEggAttached msg) {
		eggsOnSquid.Add(msg.egg);
	}
	
	public void _EggsDetached(MessageEggsDetached msg) {
		foreach(Egg e in msg.eggs) eggsOnSquid.Remove(e);
	}
	
	public void _EggCollected (MessageEggCollected msg)
	{
		eggsActive.Remove(msg.egg);
		eggsOnSquid.Remove(msg.egg);

		EggPopParticles particle = (EggPopParticles)Instantiate(prefabEggCollect, msg.egg.transform.position, msg.egg.transform.rotation);
		particle.color = msg.egg.color;
		
		if (msg.combo.currentCombo >= 20) EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(103));
		if (Gameplay.use.activeSquid.GetTentacleCount() <= 3) EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(118));
		if (msg.collector.id == "heaven" && msg.collector.eggsCollected >= 40) EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(110));
		if (CourierCheck()) EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(108));
		
		// Only clean throws into collectors other than heaven report a distance; the format gives
		// one decimal with digit grouping, so 1234.56 reads 1,234.6.
		if (msg.egg.isCleanThrow && msg.collector.id != "heaven") {
			float d = Vector3.Distance(msg.egg.transform.position, msg.egg.throwOrigin);
			d = Gameplay.use.ScaleAdjust(d);
			if (d > 40) EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(104));
			TextTicker.instance.Add(String.Format("Egg Throw: {0:#,#.0}m!", d) );
		}
	}
	
	/// <summary>
	/// True when every lower collector holds at least one egg; an empty array also gives true.
	/// </summary>
	public bool CourierCheck() {
		bool allCollected = true;
		for (int i = 0; i < collectorsLower.Length; i++) if (collectorsLower[i].eggsCollected == 0) allCollected = false;
		return allCollected;
	}
	
	public void _EnemyDied(MessageEnemyDied msg) {
		// Collisions on the dying enemy's bodies are switched off before eggs appear at its egg
		// points, flattened to z 0.
		foreach(Rigidbody rb in msg.enemy.GetComponentsInChildren(typeof(Rigidbody))) rb.detectCollisions = false;
		
		foreach(EnemyEggSpawn eggSpawn in msg.enemy.GetComponentsInChildren(typeof(EnemyEggSpawn))) {
			// A spawnChance of 0.25 drops an egg about a quarter of the time, and 1 always drops
			// because the roll never exceeds 1.
			if (eggSpawn.spawnChance >= UnityEngine.Random.Range(0f,1f)) {
				Vector3 p = eggSpawn.transform.position;
				p.z = 0;
				Egg egg = (Egg)Instantiate(prefabEgg, p, eggSpawn.transform.rotation);
				
				ColorHSV hsv = new ColorHSV(msg.enemyVisuals.eggColor);
				float hue = hsv.h;
				// The hue moves by up to 10 degrees and wraps into 0..360, so 355 shifted by +8
				// gives 363 and then 3.
				hue += UnityEngine.Random.Range(-10f,10f);
				if (hue > 360) hue -= 360;
				if (hue < 0) hue += 360;
				ColorHSV shifted = new ColorHSV(hue, hsv.s, hsv.v, hsv.a);
				
				egg.color = shifted.ToColor();
			}
		}
		
	}
	
	public void Update () {
		if (Input.GetButtonDown("Throw") && eggsOnSquid.Count > 0) {
			for(int i = 0; i < eggsOnSquid.Count; i++) {
				Egg egg = (Egg)eggsOnSquid[i];
				if (egg) {
					egg.StartCoroutine(egg.Throw());
					egg.sticky.StartCoroutine(egg.sticky.Disconnect());
				} else {
					// Destroyed eggs test false, so each one is removed in place and i steps back
					// to revisit the index that now holds the next egg.
					eggsOnSquid.RemoveAt(i);
					i--;
				}
			}
			// The message is built from the remaining eggs before Clear empties the list.
			new MessageEggsDetached( eggsOnSquid.ToArray(typeof(Egg)) as Egg[] );
			eggsOnSquid.Clear();
		}
		
		DebugWatch.Begin("Egg Manager");
		DebugWatch.Add("Active Eggs", eggsActive.Count);
		DebugWatch.Add("Attached Eggs", eggsOnSquid.Count);
		DebugWatch.End();
	}
}
