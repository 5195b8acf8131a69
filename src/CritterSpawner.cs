/*
 * Keeps its parent on the squid and circles that parent about spinAxis at spinRadius. Every
 * baseSpawnRate seconds it spawns a random Critter prefab at its own position and rotation. The
 * critter receives a world-space direction, plus a speed and radius that oscillate with time, then
 * is pushed out, turned and randomly scaled.
 */
using UnityEngine;
 
[System.Serializable]
public class CritterSpawner : MonoBehaviour {
 
	public Transform squid;
    public Critter[] critterPrefabs;
	public Vector3 direction;
	public float baseSpeed;
	public float baseRadius;
	public float baseSpawnRate;
	
	private float speed;
	private float radius;
	private float spawnRate;
	
	public Vector3 spinAxis;
	public float spinSpeed;
	public float spinRadius;
	
	private float timer;
	private Transform transformC;
	
	public CritterSpawner() {
		timer = 0;
	}
	
	public void Start() {
		transformC = transform;
		spinAxis = transformC.forward;
		// Offsetting along local up sets how far from the parent the RotateAround in Update
		// orbits.
		transformC.Translate( Vector3.up * spinRadius );
	}
 
	public void Update() {
		transformC.parent.position = squid.position;
		
		transformC.RotateAround( transformC.parent.position, spinAxis, spinSpeed * Time.deltaTime );
		transformC.rotation = Quaternion.LookRotation( transformC.parent.TransformPoint( spinAxis * spinRadius ) - transformC.position, Vector3.up );
		
		// Because cos and sin stay in [-1, 1], speed and radius range from one to three times
		// their base values. For example, baseSpeed 2 gives 2 to 6.
		speed = baseSpeed * (Mathf.Cos( Time.time ) + 2f );
		radius = baseRadius * (Mathf.Sin( Time.time ) + 2f );
		
		timer += Time.deltaTime;
		// At most one critter spawns per frame, and the timer resets to zero, discarding any
		// leftover time.
		if( timer < baseSpawnRate ) return;

	        Critter c = (Critter)Instantiate( critterPrefabs[ Random.Range( 0, critterPrefabs.Length )], transformC.position, transformC.rotation );
		c.startPoint = transformC.position;
		c.direction = transformC.TransformDirection( direction );
		c.speed = speed;
		c.radius = radius;
		
		// The Critter's Awake already ran inside Instantiate, so transformC is set. This offset
		// gives the critter's orbit around startPoint its radius.
		c.transformC.Translate( Vector3.up * radius );
		c.transformC.Rotate( Vector3.up, -90f );
		
		// Applies one random factor from 0.25 to 1 to all three axes, so critters keep their
		// proportions.
		float detail = Random.Range( 0.25f, 1.0f );
		Vector3 scale = c.transformC.localScale;
		scale.z = scale.y = scale.x = detail;
		c.transformC.localScale = scale;
		
		timer = 0;
	}
}
