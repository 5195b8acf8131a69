/*
 * Moves forward along a normalized direction while orbiting startPoint around that same axis, and
 * destroys itself once its lifeSpan countdown falls below zero.
 */
using UnityEngine;
 
[System.Serializable]
public class Critter : MonoBehaviour {
    public Transform transformC;
 
	public float lifeSpan;
 
	public Vector3 startPoint;
	public Vector3 direction;
	 
	public float speed;
	public float radius;
	
	
	public void Awake() {
		transformC = transform;
	}
 
	public void Start() {
		// Start runs after the spawner has assigned direction, so normalizing here makes speed the
		// distance moved per second.
		direction.Normalize();
	}
 
	public void Update() {
		lifeSpan -= Time.deltaTime;
		// Destroy takes effect later in the frame, so the movement below still runs this frame.
		if( lifeSpan < 0 ) Destroy( gameObject );
 
		transformC.Translate( speed * direction * Time.deltaTime, Space.World );
		transformC.RotateAround( startPoint, direction, ( speed * 10 ) * Time.deltaTime );
	}
}
