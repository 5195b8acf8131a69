/*
 * Drives the eel from input: horizontal torques it around z, vertical thrusts it forward, and its
 * speed is shared statically.
 */
using UnityEngine;

[System.Serializable]
public class Eel : MonoBehaviour {
	
	public static float speed = 0f;
	
	public void Start() {
		LorvezaHelper.Create2dLock(gameObject);
	}
	
	public void FixedUpdate()
	{

		float x =  Input.GetAxis("Horizontal");
		float y = Input.GetAxis("Vertical");
		
		// Using "AddRelativeForce"
		if (x != 0)
			rigidbody.AddTorque(0,0,-50000*x);
		if (y != 0)
			rigidbody.AddRelativeForce(0,0,100000*y);	
		
		speed = rigidbody.velocity.magnitude;
	}
}
