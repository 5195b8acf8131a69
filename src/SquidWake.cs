/*
 * Each physics step compares the squid body's speed with the speeds of the last six segments of
 * each tentacle base, or of every segment when a base has fewer. The size of the gap triggers
 * bubbles, wake particles and swish sounds. The check is skipped unless a quality setting exists
 * with an index above 25.
 */
using UnityEngine;
using System;

using Random = UnityEngine.Random;

[AddComponentMenu("Squid/Squid Wake")]
[Serializable]
public class SquidWake : MonoBehaviour {
	//objects
	public ParticleEmitter wakeEmitter;
	public float swooshSoundLow = 91f;
	public float swooshSoundHigh = 105f;
	
	private Squid squid;
	
	
	public void Awake() {
		squid = GetComponent(typeof(Squid)) as Squid;
	}


	public void FixedUpdate() {
		if (QualityManager.instance.currentSetting == null || QualityManager.instance.currentSetting.qualityLevelIndex <= 25) //only run on speedup qualities
			return;
		
		// Body speed is the reference that every segment's speed is compared against.
		float lead = squid.rigidbody.velocity.magnitude;
		
		foreach (TentacleBase tb in squid.tentacleBases) {
			if (tb.tentaclesC.Length == 0) {
				continue;
			}
			
			//last few
			int start = tb.tentaclesC.Length - 6;
			// With 4 segments, start becomes -2 and is clamped to 0, so every segment is checked.
			if (start < 0) start = 0;
			for (int i = start; i < tb.tentaclesC.Length; i++) {
				Tentacle kid = tb.tentaclesC[i];

				float diff = Mathf.Abs(lead - kid.rigidbodyC.velocity.magnitude);
				if (diff > 25f) {
					//splash or bubble
					ParticleEmitter emitter = SpecialEffectsManager.use.bubbleEmitter;
					// Bubbles appear on only 30% of qualifying steps, and their size and energy
					// scale with how far diff lies between 25 and 50.
					if (Random.Range(0f,1f) < 0.3f)
						emitter.Emit(kid.transformC.position,Random.insideUnitSphere*5,
						    Random.Range(emitter.minSize,emitter.maxSize) * Helpers.PercentInRange(diff,25,50),
						    Random.Range(emitter.minEnergy,emitter.maxEnergy) * Helpers.PercentInRange(diff,25,50),
						    Color.white);
				}
				
				if (diff > 50f) {
					// Diff between 50 and 100 maps onto size 1 to 6 and energy 0.2 to 0.75.
					float size = Helpers.RemapRange(diff,50,100,1f,6 );
					float energy = Helpers.RemapRange(diff,50,100,0.2f,0.75f);
				
					wakeEmitter.Emit(kid.transformC.position,Random.insideUnitSphere*10,size,energy,Color.white);			
				}
								
				// The high threshold is tested first, so each segment plays at most one sound:
				// diff 100 gives Swish, and diff 110 gives HighSwish.
				if (diff > swooshSoundHigh)
					GameSounds.instance.HighSwish(diff);
				else if (diff > swooshSoundLow)
					GameSounds.instance.Swish(diff);
			}
		}
	}
}
