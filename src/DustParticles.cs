/*
 * Keeps a cloud of dust around a target rigidbody: Start parents the emitter to the target, emits
 * spawnCount particles and scatters them through a half-sphere of radius rezDistance, and Update
 * turns that half-sphere toward the target's velocity and re-spawns any particle that has drifted
 * past the radius onto its leading surface.
 */
using UnityEngine;

[AddComponentMenu("Particles/Dust")]
[System.Serializable]
public class DustParticles : MonoBehaviour {
	
	public int spawnCount = 250;
	public float rezDistance = 25;
	private float sqrRezDistance;
	public Rigidbody targetRigidbody;
	
	private Transform transformC;
	private ParticleEmitter particleEmitterC;
	private ParticleRenderer particleRendererC;
	
	public void Start()
	{
		// Squared once so Update can compare against sqrMagnitude without a square root.
		sqrRezDistance = rezDistance * rezDistance;
		
		transformC = transform;
		particleEmitterC = particleEmitter;
		particleRendererC = (ParticleRenderer)renderer;
		
		
		
		transformC.parent = targetRigidbody.transform;
		transformC.localPosition = Vector3.zero;
		
		particleEmitter.Emit(spawnCount);
		
		Particle[] particles = particleEmitterC.particles;
		for (int i = 0; i < particles.Length; i++)
		{
			Vector3 pos = Random.insideUnitSphere;
			// Mirroring negative z keeps particles on the side the emitter faces, which Update
			// points along the velocity.
			if (pos.z < 0) pos.z *= -1;
			
			pos = transformC.TransformPoint(pos*rezDistance);
			
			particles[i].position = pos;
		}
		
		particleEmitterC.particles = particles;
	}
	
	public void Update()
	{
		if (!targetRigidbody) return;
		
		
		Vector3 tPos = transformC.position;
		Vector3 pos = new Vector3();
		transformC.LookAt(tPos + targetRigidbody.velocity);
		
		Particle[] particles = particleEmitterC.particles;
		for (int i = 0; i < particles.Length; i++)
		{
			if ((particles[i].position - tPos).sqrMagnitude > sqrRezDistance)
			{
				pos = Random.onUnitSphere;
				if (pos.z < 0) pos.z *= -1;
				
				pos = transformC.TransformPoint(pos*rezDistance);
				if (pos.z < 0) pos.z = 0;
				
				//Opacity thing
				float alpha1 = 1-Helpers.PercentInRange(pos.y, 500, 650);
				Color color = particles[i].color;
				color.a = alpha1;
				particles[i].color = color;
				
				particles[i].position = pos;
			}
		}
		
		particleEmitterC.particles = particles;
	}
}
