/*
 * Each physics step, pins its object to the z = 0 plane by zeroing its z position and its
 * rigidbody's z velocity; Create2dLock adds it, and Unlock removes it.
 */
using UnityEngine;

// Keeps its body on the play plane (z = 0) until unlocked.
public class LockTo2D : MonoBehaviour
{
	public void FixedUpdate()
	{
		Vector3 position = transform.position;
		position.z = 0;
		transform.position = position;
		if (rigidbody) {
			Vector3 velocity = rigidbody.velocity;
			velocity.z = 0;
			rigidbody.velocity = velocity;
		}
	}
	
	public void Unlock()
	{
		enabled = false;
		Destroy(this);
	}
}

public class LorvezaHelper
{
	public static LockTo2D Create2dLock(GameObject gameObject)
	{
		return (LockTo2D)gameObject.AddComponent(typeof(LockTo2D));
	}
}
