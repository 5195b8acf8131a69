/*
 * Pulls this tail piece toward follow each physics step, scaled by distance over eel speed, with
 * no force below speed 1.
 */
using UnityEngine;

[System.Serializable]
public class EelTailFollow : MonoBehaviour {
	public Transform follow;

	public void Start() {
	}
	
	public void FixedUpdate()
	{
		Vector3 direction = (transform.position - follow.position);
		float distance = Vector3.Distance(transform.position, follow.position);
		
		if (Eel.speed > 1) // so it does not divie by zero
			rigidbody.AddForce(-direction * (distance/Eel.speed)*30);
	}
}
