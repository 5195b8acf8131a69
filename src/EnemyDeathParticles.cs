/*
 * Checks every second, beginning one second after Start, and destroys this object once all six
 * particle emitter and animator references are null or destroyed.
 */
using UnityEngine;

[AddComponentMenu("Enemies/Enemy Death Particles")]
[System.Serializable]
public class EnemyDeathParticles : MonoBehaviour {
	public Transform transformC;
	public ParticleEmitter distortEmitter;
	public ParticleAnimator distortAnimator;
	public ParticleEmitter floatyEmitter;
	public ParticleAnimator floatyAnimator;
	public ParticleEmitter heavyEmitter;
	public ParticleAnimator heavyAnimator;
	
	public void Start()
	{
		InvokeRepeating("DeleteCheck", 1, 1);
	}
	
	public void DeleteCheck()
	{
		// Unity's bool conversion treats a destroyed object as false, so destroyed child
		// components count the same as unassigned ones.
		if(!distortEmitter && !distortAnimator && !floatyEmitter && !floatyAnimator && !heavyEmitter && !heavyAnimator)
			Destroy(gameObject);
	}
	
}
